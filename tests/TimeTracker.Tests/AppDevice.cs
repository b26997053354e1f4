using System;
using System.IO;
using System.Linq;
using Android.Host;
using com.weltatro.timetracker10.android;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Services;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Framework;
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
        public void SignIn(string user = "anna", string password = "anna123")
        {
            Device.Type("User name", user);
            Device.Type("Password", password);
            Device.Tap("Sign in");
            Assert.True(Device.WaitUntil(() => Device.CurrentActivity?.GetType().Name == "MainActivity", 20000), Device.Screen());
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

        /// <summary>
        /// The working day (Monday to Friday, as anna's plan) at the offset, as the server's seed counts it.
        /// </summary>
        internal static DateTime WorkDay(int offset)
        {
            var day = DateTime.Today;
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
            {
                day = day.AddDays(-1);
            }
            for (var n = Math.Abs(offset); n > 0; n--)
            {
                do
                {
                    day = day.AddDays(Math.Sign(offset));
                }
                while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday);
            }
            return day;
        }

        /// <summary>
        /// The calendar cell of the day, turning the month with the header arrows until it shows.
        /// </summary>
        internal static CalendarDayControl Cell(Device device, DateTime day)
        {
            CalendarDayControl cell;
            while ((cell = device.Views.OfType<CalendarDayControl>().FirstOrDefault(c => c.Day?.Date == day.Date && c.IsInCurrentMonth)) == null)
            {
                device.Tap(device.Views.OfType<CalendarDayControl>().First(c => c.IsInCurrentMonth).Day.Date > day ? "◀︎" : "▶︎");
            }
            return cell;
        }

        /// <summary>
        /// A data context over the signed-in app's database.
        /// </summary>
        internal static AppDataContext AppData() => Resolver.Resolve<IAppsDataContextProvider>().CreateDataContext();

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
