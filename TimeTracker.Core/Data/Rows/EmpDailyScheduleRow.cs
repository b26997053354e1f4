using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// The plan of one day of the employee and its state on the server. Confirmed is the one
    /// value the app changes (confirming a day), and that change syncs like any other row.
    /// SyncRequiredRes is "TRUE" while the day's results cannot be final (an interval is open).
    /// </summary>
    public class EmpDailyScheduleRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string ScheduleCode { get; set; }
        public double? PlannedHours { get; set; }
        public DateTime? PlannedStart { get; set; }
        public DateTime? PlannedEnd { get; set; }
        public bool IsManualResultsBased { get; set; }
        public string DayStatus { get; set; }
        public bool IsEditable { get; set; }
        public bool IsConfirmable { get; set; }
        public bool Confirmed { get; set; }
        public string SyncRequiredRes { get; set; }
    }
}
