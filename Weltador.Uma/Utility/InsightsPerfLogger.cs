/*
 * Passes log messages to Insights as tracked events named by their message type, and passes
 * unhandled exceptions on as reports.
 */
using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// A log sink that reports to Insights.
    /// </summary>
    public class InsightsPerfLogger : ILogger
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
            // ExceptionObject can hold a non-Exception object, and the as cast then passes null to
            // Report.
            _insights.Report(e.ExceptionObject as Exception);
        }
    }
}
