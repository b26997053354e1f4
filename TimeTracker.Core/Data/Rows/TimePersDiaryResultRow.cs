using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// Hours of a day on a wage code (a result).
    /// </summary>
    public class TimePersDiaryResultRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string WageCode { get; set; }
        public string WageName { get; set; }
        public WageCodeType WageType { get; set; }
        public double? WageHours { get; set; }
    }
}
