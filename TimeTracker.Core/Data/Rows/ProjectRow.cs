namespace TimeTracker.Data
{
    /// <summary>
    /// A project the employee can report hours on (pick list).
    /// </summary>
    public class ProjectRow : SyncedRowBase
    {
        public string ProjectId { get; set; }
        public string Name { get; set; }
    }
}
