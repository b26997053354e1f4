namespace TimeTracker.Data
{
    /// <summary>
    /// A wage code results can be entered on (pick list).
    /// </summary>
    public class WageCodeRow : SyncedRowBase
    {
        public string WageCode { get; set; }
        public string Name { get; set; }
        public WageCodeType WageType { get; set; }
    }
}
