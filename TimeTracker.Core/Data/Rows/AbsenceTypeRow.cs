namespace TimeTracker.Data
{
    /// <summary>
    /// An absence type for absence intervals and requests (pick list), with the wage code its
    /// hours go to.
    /// </summary>
    public class AbsenceTypeRow : SyncedRowBase
    {
        public string AbsenceType { get; set; }
        public string Name { get; set; }
        public string WageCode { get; set; }
    }
}
