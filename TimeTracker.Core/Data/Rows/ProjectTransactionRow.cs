using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// Hours of a day reported on a project.
    /// </summary>
    public class ProjectTransactionRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string Activity { get; set; }
        public double? InternalQuantity { get; set; }
        public string Description { get; set; }
    }
}
