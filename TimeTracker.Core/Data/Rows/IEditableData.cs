using TimeTracker.Core;

namespace TimeTracker.Data
{
    /// <summary>
    /// A row that can be changed locally and keeps its sync state.
    /// </summary>
    public interface IEditableData
    {
        SynchronizationState SyncState { get; }
    }
}
