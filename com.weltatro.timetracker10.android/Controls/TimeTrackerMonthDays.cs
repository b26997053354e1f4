/*
 * Month grid that creates TimeTrackerDayControl cells and, after each month change, gives every
 * cell its view models from the parent TimeTrackerCalendarVM.
 */
using Android.Content;
using Android.Views;
using Weltador.Uma.Controls.Calendar.Android;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public class TimeTrackerMonthDays : CalendarMonthDaysControl
    {
        #region ***** Construction and Initialization
        public TimeTrackerMonthDays(Context context)
            : base(context)
        {
            this._context = context;
        }
        #endregion

        #region ***** Members *****
        private Context _context;
        #endregion

        #region ***** Methods *****
		#region ***** Layout ***** 

		public override CalendarDayControl CreateDayOfMonthControl(Context context)
		{
			return new TimeTrackerDayControl(context);
		}

		protected override void HandleMonthChanged()
		{
			base.HandleMonthChanged();

			// The casts assume each cell came from CreateDayOfMonthControl, the parent model is a
			// TimeTrackerCalendarVM and each non-null Day is a TimeTrackerDay. Cells without a Day
			// get null models, which makes them hide their status.
			foreach (var dayControl in DayControls)
			{
				var timeTrackerDayControl = (TimeTrackerDayControl)dayControl;
                timeTrackerDayControl.Vm = timeTrackerDayControl.Day == null ? null : new CalendarDayVM(((TimeTrackerCalendarVM)this.ParentVm).GetProjectHoursVm(((TimeTrackerDay)dayControl.Day)));
                // DayVm comes from a second GetProjectHoursVm call rather than from the wrapped
                // Vm.
                timeTrackerDayControl.DayVm = timeTrackerDayControl.Day == null ? null : ((TimeTrackerCalendarVM)ParentVm).GetProjectHoursVm((TimeTrackerDay)dayControl.Day);
			}
		}

        protected override void PerformLayout(bool changed, int l, int t, int r, int b)
        {
            base.PerformLayout(changed, l, t, r, b);
        }
        #endregion
        #endregion
    }
}
