namespace TimeTracker.Data
{
    /// <summary>
    /// The limit of one absence type in days (computed by the server): the entitlement, the days
    /// approved and requested, and what remains.
    /// </summary>
    public class AbsenceLimitRow : SyncedRowBase
    {
        public string AbsenceType { get; set; }
        public string AbsenceTypeName { get; set; }
        public double Entitlement { get; set; }
        public double Approved { get; set; }
        public double Requested { get; set; }
        public double Remaining { get; set; }
    }
}
