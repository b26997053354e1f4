namespace Weltador.Uma.Data
{
    /// <summary>
    /// What a pending change does to its row on the server.
    /// </summary>
    public enum TransitionOperation
    {
        Created,
        Modified,
        Deleted
    }
}
