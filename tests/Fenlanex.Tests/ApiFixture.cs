using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FenlaNex;
using FenlanexApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Xunit;

// The library keeps process-wide state (the database connection, the network flag, the base
// address), so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenlanex.Tests
{
    /// <summary>
    /// Starts the replacement API once, in-process on a free loopback port, before any test runs,
    /// and points the library at it. Api.BASE_ADDRESS is read once, when a library service type
    /// is first touched, so this runs as the module initializer.
    /// </summary>
    public static class ApiFixture
    {
        //fields
        private static WebApplication _app;

        /// <summary>
        /// Where the replacement listens, e.g. http://127.0.0.1:41234.
        /// </summary>
        public static string BaseAddress { get; private set; }

        /// <summary>
        /// The paths of the calls the replacement has had since it last started, in order.
        /// </summary>
        public static List<string> Requests { get; } = new List<string>();

        [ModuleInitializer]
        internal static void Start()
        {
            _app = ApiHost.Build(new[] { "--urls", "http://127.0.0.1:0" });
            _app.Use(Record);
            _app.StartAsync().GetAwaiter().GetResult();
            BaseAddress = _app.Urls.First();
            Environment.SetEnvironmentVariable("FENLANEX_API_BASE_ADDRESS", BaseAddress);
            UseNewDatabase();
        }

        /// <summary>
        /// Starts the replacement anew on the same address, back at its seeded state (seed.json, or
        /// the given seed file).
        /// </summary>
        public static void Restart(string seed = null)
        {
            _app.StopAsync().GetAwaiter().GetResult();
            // Disposing releases the host's file watchers; each holds one of the user's few inotify instances.
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
            _app = ApiHost.Build(seed == null ? new[] { "--urls", BaseAddress } : new[] { "--urls", BaseAddress, "--seed", seed });
            _app.Use(Record);
            lock (Requests)
            {
                Requests.Clear();
            }
            _app.StartAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Writes a copy of seed.json with the given text replaced and returns its path, for Restart.
        /// </summary>
        public static string Seed(string text, string replacement)
        {
            string seed = Path.Combine(Path.GetTempPath(), "fenlanex-tests", "seed-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace(text, replacement));
            return seed;
        }

        /// <summary>
        /// Stops the replacement: requests get no response until the next Restart.
        /// </summary>
        public static void Stop()
        {
            _app.StopAsync().GetAwaiter().GetResult();
        }

        private static Task Record(HttpContext http, Func<Task> next)
        {
            lock (Requests)
            {
                Requests.Add(http.Request.Path);
            }
            return next();
        }

        /// <summary>
        /// Points the library's local database at a fresh temp file, with the device's network on.
        /// </summary>
        public static void UseNewDatabase()
        {
            Plugin.Connectivity.CrossConnectivity.NetworkOn = true;
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests");
            Directory.CreateDirectory(folder);
            SharedAppDataConfig.LocalDatabasePath = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".db3");
        }
    }
}
