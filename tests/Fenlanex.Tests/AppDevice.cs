using System;
using System.IO;
using StandIn;

namespace Fenlanex.Tests
{
    /// <summary>
    /// Starts the app on the stand-in device, on a new install (a fresh data folder), against the
    /// replacement API back at its seeded state.
    /// </summary>
    public static class AppDevice
    {
        /// <summary>
        /// The seeded users' password.
        /// </summary>
        public const string Password = "Secret123!";

        /// <summary>
        /// Starts the app; it shows its first screen. The API starts from the given seed file, if any.
        /// </summary>
        public static Device Start(string seed = null)
        {
            ApiFixture.Restart(seed);
            string folder = Path.Combine(Path.GetTempPath(), "fenlanex-tests", "device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Device.Start(typeof(FenlaNex.Droid.SplashActivity).Assembly, folder);
        }

        /// <summary>
        /// What the app's preference files on the device hold, as text.
        /// </summary>
        public static string Preferences()
        {
            return string.Concat(Array.ConvertAll(Directory.GetFiles(Path.Combine(Host.DataFolder, "shared_prefs")), File.ReadAllText));
        }

        /// <summary>
        /// Starts the app and signs the user in from the login screen; skips the welcome screen.
        /// </summary>
        public static Device SignIn(string email, string password = Password)
        {
            Device device = Start();
            device.Execute("type editTextemail " + email);
            device.Execute("type editTextpassword " + password);
            device.Execute("tap buttonLogin");
            if (device.CurrentActivity?.GetType().Name == "ActivityGetStarted")
            {
                device.Execute("tap textview_skip");
            }
            return device;
        }
    }
}
