namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Records how long operations take, in the given logger.
    /// </summary>
    public class LoggerPerfLogger : IPerfLogger
    {
        public LoggerPerfLogger(ILogger logger)
        {
        }
    }
}
