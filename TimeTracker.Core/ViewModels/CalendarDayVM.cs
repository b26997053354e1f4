using System;
using TimeTracker.Data;
using Weltador.Uma.Controls.CalendarControl;

namespace TimeTracker.Core
{
    /// <summary>
    /// What a calendar cell and the day's pie charts show of a DayVM: how the reported hours stand
    /// against the plan, the share of job hours, and the status icons.
    /// </summary>
    public class CalendarDayVM
    {
        /// <summary>
        /// Whether any hours are reported on the day.
        /// </summary>
        public enum SubDisplayState
        {
            Zero,
            NonZero
        }

        public CalendarDayVM(DayVM dayVm)
        {
            DayVm = dayVm;
        }

        public DayVM DayVm { get; private set; }

        /// <summary>
        /// Moves to the view model of the given day.
        /// </summary>
        public void Synchronize(CalendarDay day)
        {
            DayVm = DayVm.Parent.GetProjectHoursVm((TimeTrackerDay)day);
        }

        #region Hours

        private double ReportedHours => DayVm.PresHours + DayVm.AbsenceHours;

        /// <summary>
        /// Reported presence and absence hours in percent of the plan.
        /// </summary>
        public double PCWageHoursPercentage => DayVm.DailyScheduleHours > 0 ? ReportedHours / DayVm.DailyScheduleHours * 100 : 0;

        /// <summary>
        /// Project and work-order hours in percent of the presence hours.
        /// </summary>
        public double PCJobHoursPercentage => DayVm.PresHours > 0 ? (DayVm.ProjectHours + DayVm.WorkOrderHours) / DayVm.PresHours * 100 : 0;

        public int JobHoursPercentage => (int)Math.Round(PCJobHoursPercentage);

        public bool ShowDayProgress => DayVm.HasScheduleData;

        /// <summary>
        /// Over the plan; under it on a past day; in progress once hours are reported; otherwise
        /// empty (also without a plan).
        /// </summary>
        public DayVM.DisplayState State
        {
            get
            {
                if (!DayVm.HasScheduleData)
                {
                    return DayVM.DisplayState.Empty;
                }
                if (ReportedHours > DayVm.DailyScheduleHours)
                {
                    return DayVM.DisplayState.Over;
                }
                if (ReportedHours < DayVm.DailyScheduleHours && DayVm.Day.IsInPast)
                {
                    return DayVM.DisplayState.Under;
                }
                return ReportedHours > 0 ? DayVM.DisplayState.Progress : DayVM.DisplayState.Empty;
            }
        }

        public SubDisplayState? SubState => ReportedHours > 0 ? SubDisplayState.NonZero : SubDisplayState.Zero;

        #endregion

        #region Icons

        /// <summary>
        /// "!" when the server refused a change of the day.
        /// </summary>
        public DayStatusIndicator AlertStatus => DayVm.SyncState == SynchronizationState.Error
            ? new DayStatusIndicator('!', Colors.ErrorColor) : new DayStatusIndicator(' ', Colors.Transparent);

        /// <summary>
        /// The day's state on the server: closed, confirmed, or open (no icon).
        /// </summary>
        public DayStatusIndicator ProgressStatus
        {
            get
            {
                var schedule = DayVm.EmpDailyScheduleInfo;
                if (schedule?.DayStatus == "Closed")
                {
                    return new DayStatusIndicator('■', Colors.ApprovedColor);
                }
                return schedule != null && schedule.Confirmed ? new DayStatusIndicator('✓', Colors.ConfirmedColor) : new DayStatusIndicator(' ', Colors.Transparent);
            }
        }

        #endregion
    }
}
