using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// A log sink and perf logger that reports to Insights.
    /// </summary>
    public class InsightsPerfLogger : ILogger, IPerfLogger
    {
        private readonly Insights _insights;

        public InsightsPerfLogger(Insights insights)
        {
            _insights = insights;
        }

        public void Log(string message, MessageType type)
        {
            _insights.Track(type.ToString(), message);
        }

        public void HandleUnhandledException(UnhandledExceptionEventArgs e)
        {
            _insights.Report(e.ExceptionObject as Exception);
        }

        public void LogDuration(string operation, TimeSpan duration)
        {
            _insights.Track("Performance", $"{operation}: {duration.TotalMilliseconds:0} ms");
        }
    }
}
