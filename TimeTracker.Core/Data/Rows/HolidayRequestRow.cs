using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// An absence request over a range of days.
    /// </summary>
    public class HolidayRequestRow : SyncedRowBase
    {
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public string AbsenceType { get; set; }
        public string AbsenceTypeName { get; set; }
        public AbsenceRequestStatus Status { get; set; }
        public string Reason { get; set; }
    }
}
