using System;

namespace Weltador.Uma.Services.Sync
{
    /// <summary>
    /// A sync event with its message (the reason of a failure).
    /// </summary>
    public class SyncEventArgs : EventArgs
    {
        public SyncEventArgs(SyncEventType eventType, string message)
        {
            EventType = eventType;
            Message = message;
        }

        public SyncEventType EventType { get; }

        public string Message { get; }
    }
}
