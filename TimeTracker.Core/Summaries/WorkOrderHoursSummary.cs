using TimeTracker.Data;
using Weltador.Uma.UI.Summaries;

namespace TimeTracker.Core.Summaries
{
    /// <summary>
    /// A row of the work-order-hours list: the work order, the wage code and, in the wide layout,
    /// the description of one work-order coding.
    /// </summary>
    public class WorkOrderHoursSummary
    {
        public WorkOrderHoursSummary(WorkOrderCodingRow workOrderTransaction)
        {
            WorkOrderTransaction = workOrderTransaction;
        }

        public WorkOrderCodingRow WorkOrderTransaction { get; private set; }

        [SummaryField(1)]
        public string WorkOrder
        {
            get { return (WorkOrderTransaction.OrderNo + " " + WorkOrderTransaction.OrderDescription).Trim(); }
        }

        [SummaryField(2)]
        public string WageCode
        {
            get { return WorkOrderTransaction.WageCode; }
        }

        [SummaryField(3, "Wide")]
        public string Description
        {
            get { return WorkOrderTransaction.Description; }
        }
    }
}
