// The console device (host side, not Android API): runs the app in the Android stand-in
using System;
using System.Reflection;
using Android.Host;

namespace DeviceHost
{
    /// <summary>
    /// Loads the app assembly (beside this program), launches it and reads commands from the console.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var app = Assembly.Load(args.Length > 0 ? args[0] : "com.weltatro.timetracker10.android");
            using (var device = new Device(app))
            {
                device.Launch();
                device.Run(Console.In, Console.Out);
            }
        }
    }
}
