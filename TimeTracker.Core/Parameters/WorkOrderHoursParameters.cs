using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the work-order hours form on a day; a null WorkOrderCodingRow adds hours.
    /// </summary>
    public class WorkOrderHoursParameters
    {
        public WorkOrderHoursParameters(DayVM vm)
        {
            VM = vm;
        }

        public DayVM VM { get; private set; }

        public WorkOrderCodingRow WorkOrderCodingRow { get; set; }
    }
}
