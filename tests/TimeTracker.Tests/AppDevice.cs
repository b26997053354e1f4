using System;
using System.IO;
using Android.Host;
using com.weltatro.timetracker10.android;
using TimeTracker.Core.Services;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The app in the device, pointed at its own server stand-in and an empty data folder.
    /// </summary>
    internal sealed class AppDevice : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "tt-app-" + Guid.NewGuid().ToString("N"));

        public AppDevice()
        {
            AppDataSettings.Current = new AppDataSettings(Server.Url, _folder);
            Device = new Device(typeof(MainApp).Assembly);
            Device.Launch();
        }

        public TestServer Server { get; } = new TestServer();

        public Device Device { get; private set; }

        /// <summary>
        /// Signs in on the Login screen and waits for the screen the first sync leads to.
        /// </summary>
        public void SignIn(string user = "anna", string password = "anna123", string expectedScreen = "MainActivity")
        {
            Device.Type("User name", user);
            Device.Type("Password", password);
            Device.Tap("Sign in");
            Assert.True(Device.WaitUntil(() => Device.CurrentActivity?.GetType().Name == expectedScreen, 20000), Device.Screen());
        }

        /// <summary>
        /// Starts the app anew on the same data, as after the process was killed.
        /// </summary>
        public void Restart()
        {
            Device.Dispose();
            Device = new Device(typeof(MainApp).Assembly);
            Device.Launch();
        }

        public void Dispose()
        {
            Device.Dispose();
            Server.Dispose();
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
        }
    }
}
