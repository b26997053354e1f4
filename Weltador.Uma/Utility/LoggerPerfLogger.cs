using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Writes durations to a logger.
    /// </summary>
    public class LoggerPerfLogger : IPerfLogger
    {
        private readonly ILogger _logger;

        public LoggerPerfLogger(ILogger logger)
        {
            _logger = logger;
        }

        public void LogDuration(string operation, TimeSpan duration)
        {
            _logger.Log($"{operation} took {duration.TotalMilliseconds:0} ms", MessageType.Info);
        }
    }
}
