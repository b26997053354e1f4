using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// A clocking interval of a day: work, lunch or an absence of a type. An interval without
    /// EndTime is open (clocked in, not yet out).
    /// </summary>
    public class TimePersDiaryClockingRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public ClockingTimeType TimeType { get; set; }
        public string AbsenceType { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// Length of a closed interval in hours; null while open.
        /// </summary>
        public double? Hours => StartTime.HasValue && EndTime.HasValue ? (EndTime.Value - StartTime.Value).TotalHours : (double?)null;
    }
}
