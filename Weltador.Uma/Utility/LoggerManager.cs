using System;
using System.Collections.Generic;
using System.IO;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// The app's logger: writes to the log file (once a logging folder was added) and passes each message on to the
    /// added sinks.
    /// </summary>
    public class LoggerManager : ILogger
    {
        private readonly List<ILogger> _loggers = new List<ILogger>();
        private readonly object _fileLock = new object();

        public static LoggerManager Instance { get; } = new LoggerManager();

        public ILogger Logger => this;

        public Insights Insights { get; } = new Insights();

        /// <summary>
        /// The log file, or null while no logging folder was added.
        /// </summary>
        public string LogFile { get; private set; }

        /// <summary>
        /// Logs to Logs/uma.log in the app's data folder.
        /// </summary>
        public void AddDefaultLoggingFolder()
        {
            var folder = Path.Combine(PlatformServicesAndroid.DataFolder, "Logs");
            Directory.CreateDirectory(folder);
            LogFile = Path.Combine(folder, "uma.log");
        }

        public void AddLogger(ILogger logger)
        {
            _loggers.Add(logger);
        }

        public void Log(string message, MessageType type)
        {
            WriteToFile($"{type}: {message}");
            foreach (var logger in _loggers)
            {
                logger.Log(message, type);
            }
        }

        public void HandleUnhandledException(UnhandledExceptionEventArgs e)
        {
            WriteToFile($"{MessageType.Error}: unhandled exception: {e.ExceptionObject}");
            foreach (var logger in _loggers)
            {
                logger.HandleUnhandledException(e);
            }
        }

        private void WriteToFile(string line)
        {
            lock (_fileLock)
            {
                if (LogFile != null)
                {
                    File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {line}{Environment.NewLine}");
                }
            }
        }
    }
}
