namespace TimeTracker.Core
{
    /// <summary>
    /// Sync state of a row, a day or the whole calendar. The order matters: the most severe state
    /// is the highest, so Max over children gives the state to show; pending states lie above
    /// Current. Unknown (hidden icon) is the default.
    /// </summary>
    public enum SynchronizationState
    {
        Unknown = 0,
        Current,
        ReadOnly,
        Created,
        Modified,
        Deleted,
        Error
    }
}
