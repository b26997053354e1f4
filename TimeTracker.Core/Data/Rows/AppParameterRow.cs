namespace TimeTracker.Data
{
    /// <summary>
    /// One application parameter sent by the server (feature switch, calendar range, edit rights).
    /// </summary>
    public class AppParameterRow : SyncedRowBase
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
