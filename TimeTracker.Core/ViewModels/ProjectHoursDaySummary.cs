using System.Linq;
using TimeTracker.Data;

namespace TimeTracker.Core
{
    /// <summary>
    /// The day's project hours as one line, with the most severe sync state of their rows.
    /// </summary>
    public class ProjectHoursDaySummary : IDaySummaryRecord
    {
        private readonly DayVM _dayVm;

        public ProjectHoursDaySummary(DayVM dayVm)
        {
            _dayVm = dayVm;
        }

        public float DayTotal => (float)_dayVm.ProjectHours;

        public SynchronizationState SyncState => _dayVm.ProjectTransactions.Select(i => i.SyncState).DefaultIfEmpty(SynchronizationState.Current).Max();
    }
}
