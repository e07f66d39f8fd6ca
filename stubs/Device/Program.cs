// Stand-in for the phone: runs the app on the Android stand-in's Device. Commands come on stdin,
// one per line (see the README, "Start the app"); the screen is printed after each.
// Usage: dotnet run --project stubs/Device [-- DATA_FOLDER]   (default: FENLANEX_DEVICE_DATA or a new temp folder)
using System;
using System.IO;

namespace FenlaNex.DeviceHost
{
    /// <summary>
    /// The console program.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("FENLANEX_DEVICE_DATA") ?? Directory.CreateTempSubdirectory("fenlanex-device-").FullName;
            Console.WriteLine("device data folder: " + Path.GetFullPath(data));
            var device = StandIn.Device.Start(typeof(FenlaNex.Droid.Resource).Assembly, Path.GetFullPath(data));
            Console.Write(device.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (line.Trim() == "exit")
                {
                    break;
                }
                Console.WriteLine("> " + line.Trim());
                Console.Write(device.Execute(line));
            }
            return 0;
        }
    }
}
