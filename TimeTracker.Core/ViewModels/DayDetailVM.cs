using System;
using TimeTracker.Data;
using Strings = TimeTracker.Localisation.Resources;

namespace TimeTracker.Core
{
    /// <summary>
    /// The texts of the day-details page, read from its DayVM each time, so they follow the day's
    /// current state; relays the DayVM's refresh.
    /// </summary>
    public class DayDetailVM
    {
        private DayVM _dayVm;

        public event EventHandler OnRequestRefresh;

        public DayVM DayVm
        {
            get
            {
                return _dayVm;
            }
            set
            {
                if (_dayVm != null)
                {
                    _dayVm.OnRequestRefresh -= HandleRefresh;
                }
                _dayVm = value;
                if (_dayVm != null)
                {
                    _dayVm.OnRequestRefresh += HandleRefresh;
                }
            }
        }

        /// <summary>
        /// The day's state and plan, e.g. "Confirmed - Schedule 8 Hours".
        /// </summary>
        public string ProjectHoursDescription
        {
            get
            {
                var schedule = DayVm.EmpDailyScheduleInfo;
                if (schedule == null)
                {
                    return Strings.NoScheduleData;
                }
                var state = schedule.DayStatus == "Closed" ? Strings.DayStatusClosed : schedule.Confirmed ? Strings.DayStatusConfirmed : Strings.DayStatusOpen;
                return string.Format("{0} - {1} {2:0.##} {3}", state, Strings.ScheduledHours, DayVm.DailyScheduleHours, Strings.Hours);
            }
        }

        /// <summary>
        /// Intervals are kept only on days that are not based on manual results.
        /// </summary>
        public bool ShowIntervals => !DayVm.IsManualResultsBased;

        /// <summary>
        /// "08:00 - 12:00", followed by the kind for lunch and absence intervals; an open interval
        /// has no end.
        /// </summary>
        public string GetTimePersDiaryClockingRowSummary(TimePersDiaryClockingRow row)
        {
            var kind = row.TimeType == ClockingTimeType.Lunch ? " " + Strings.ClockingsLunch
                : row.TimeType == ClockingTimeType.Absence ? string.Format(" {0} {1}", Strings.ClockingsAbsence, row.AbsenceType) : "";
            return string.Format("{0:HH:mm} - {1:HH:mm}{2}", row.StartTime, row.EndTime, kind);
        }

        /// <summary>
        /// Results on a day based on manual results; exceptions on a clocking day.
        /// </summary>
        public string ResultsButtonCaption => DayVm.IsManualResultsBased ? Strings.ButtonTitleResults : Strings.ButtonTitleExceptionResults;

        public string ConfirmButtonCaption => DayVm.EmpDailyScheduleInfo?.Confirmed == true ? Strings.ButtonTitleUnconfirm : Strings.ButtonTitleConfirm;

        private void HandleRefresh(object sender, EventArgs e)
        {
            OnRequestRefresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
