using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Records how long operations take.
    /// </summary>
    public interface IPerfLogger
    {
        void LogDuration(string operation, TimeSpan duration);
    }
}
