namespace Weltador.Uma.Services.Sync
{
    /// <summary>
    /// What a sync event reports: a sync started, finished, or failed (server refused or not reachable).
    /// </summary>
    public enum SyncEventType
    {
        Started,
        Finished,
        Failed
    }
}
