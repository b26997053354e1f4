namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Severity of a log message.
    /// </summary>
    public enum MessageType
    {
        Info,
        Warning,
        Error
    }
}
