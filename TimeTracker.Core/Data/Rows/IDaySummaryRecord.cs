using TimeTracker.Core;

namespace TimeTracker.Data
{
    /// <summary>
    /// A summary over a day's rows, shown as one line with the sync state of those rows.
    /// </summary>
    public interface IDaySummaryRecord
    {
        SynchronizationState SyncState { get; }
    }
}
