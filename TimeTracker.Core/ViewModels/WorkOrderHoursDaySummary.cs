using System.Linq;
using TimeTracker.Data;

namespace TimeTracker.Core
{
    /// <summary>
    /// The day's work-order hours as one line, with the most severe sync state of their rows.
    /// </summary>
    public class WorkOrderHoursDaySummary : IDaySummaryRecord
    {
        private readonly DayVM _dayVm;

        public WorkOrderHoursDaySummary(DayVM dayVm)
        {
            _dayVm = dayVm;
        }

        public float DayTotal => (float)_dayVm.WorkOrderHours;

        public SynchronizationState SyncState => _dayVm.WorkOrderCodings.Select(i => i.SyncState).DefaultIfEmpty(SynchronizationState.Current).Max();
    }
}
