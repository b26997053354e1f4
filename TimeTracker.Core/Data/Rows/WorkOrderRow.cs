namespace TimeTracker.Data
{
    /// <summary>
    /// A work order the employee can report hours on (pick list).
    /// </summary>
    public class WorkOrderRow : SyncedRowBase
    {
        public string OrderNo { get; set; }
        public string Description { get; set; }
    }
}
