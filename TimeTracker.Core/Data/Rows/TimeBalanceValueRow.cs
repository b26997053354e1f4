using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// One balance of the employee at the end of a day (computed by the server).
    /// </summary>
    public class TimeBalanceValueRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string BalanceDescription { get; set; }
        public double? BalanceValue { get; set; }
    }
}
