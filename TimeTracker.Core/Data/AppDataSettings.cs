using System;
using System.IO;
using Weltador.Uma.Utility;

namespace TimeTracker.Core.Services
{
    /// <summary>
    /// The app's settings: the server address (TIMETRACKER_SERVER, by default the server stand-in
    /// on 127.0.0.1) and the data folder (TIMETRACKER_DATA, by default TimeTracker in the user's
    /// local application data).
    /// </summary>
    public class AppDataSettings : ISettings
    {
        private static AppDataSettings _current;

        public AppDataSettings(string serverUrl, string dataFolder)
        {
            ServerUrl = serverUrl;
            DataFolder = dataFolder;
        }

        /// <summary>
        /// The settings of the running app, read from the environment on first use unless set.
        /// </summary>
        public static AppDataSettings Current
        {
            get
            {
                return _current ?? (_current = new AppDataSettings(
                    Environment.GetEnvironmentVariable("TIMETRACKER_SERVER") ?? "http://127.0.0.1:5080/",
                    Environment.GetEnvironmentVariable("TIMETRACKER_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TimeTracker")));
            }
            set
            {
                _current = value;
            }
        }

        public string ServerUrl { get; set; }

        public string DataFolder { get; }
    }
}
