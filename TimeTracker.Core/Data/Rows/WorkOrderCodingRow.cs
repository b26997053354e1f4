using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// Hours of a day reported on a work order.
    /// </summary>
    public class WorkOrderCodingRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string OrderNo { get; set; }
        public string OrderDescription { get; set; }
        public string WageCode { get; set; }
        public double? Quantity { get; set; }
        public string Description { get; set; }
    }
}
