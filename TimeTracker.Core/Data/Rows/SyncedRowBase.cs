using TimeTracker.Core;
using Weltador.Uma.Data;

namespace TimeTracker.Data
{
    /// <summary>
    /// Base of the app's rows: each keeps its sync state (Current after a sync; Created, Modified or
    /// Deleted while a local change waits for the next sync; Error with the server's message when
    /// the server refused it).
    /// </summary>
    public abstract class SyncedRowBase : RowBase, IEditableData
    {
        public SynchronizationState SyncState { get; set; }
        public string SyncMessage { get; set; }
    }
}
