using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// A log sink.
    /// </summary>
    public interface ILogger
    {
        void Log(string message, MessageType type);

        /// <summary>
        /// Records an exception that nothing caught.
        /// </summary>
        void HandleUnhandledException(UnhandledExceptionEventArgs e);
    }
}
