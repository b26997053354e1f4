/*
 * Pages through the details of 30 days around the day the adapter was created with: page p shows
 * that start day shifted by p − 15 days. Each page asks the current VM's parent for its day. A
 * found day replaces the adapter's VM with that day's hours VM, and a DayDetails fragment is built
 * from it.
 */
using Android.Support.V4.App;
using Weltador.Uma.Controls.CalendarControl;
using TimeTracker.Core;
using com.weltatro.timetracker10.android.Screens;

namespace com.weltatro.timetracker10.android
{
    internal class DayDetailsAdapter : FragmentStatePagerAdapter
    {
        private DayVM _vm;
        /// <summary>
        /// This is the page that shows the start day, so pages 0 to 29 run from 15 days before it
        /// to 14 days after.
        /// </summary>
        private const int _START_POS = 15;
        private CalendarDay _startDate;

        public DayDetailsAdapter(FragmentManager fm, DayVM vm)
            : base(fm)
        {
            VM = vm;
            _startDate = VM.Day;
        }

        public override int Count
        {
            get { return 30; }
        }

        public DayVM VM
        {
            get { return _vm; }
            set { _vm = value; }
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            var day = VM.Parent.GetDay(((System.DateTime)_startDate).AddDays(position - _START_POS));

            if (day != null)                
            {
                VM = VM.Parent.GetProjectHoursVm((TimeTrackerDay) day);
            }
            // A day outside the calendar range gets an empty page, not the last built day's details.
            return day != null ? DayDetails.NewInstance(VM) : new Android.Support.V4.App.Fragment();
        }
    }
}
