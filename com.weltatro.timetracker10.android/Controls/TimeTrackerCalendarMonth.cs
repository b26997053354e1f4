/*
 * Specialises the calendar month control so that its header and day grid are the app's own month
 * header and month days views, each laid out with LinearLayout parameters of the width and height
 * passed to the factory override.
 */
using Android.Content;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.UI.Controls;

namespace com.weltatro.timetracker10.android.Controls
{
    public class TimeTrackerCalendarMonth : CalendarMonthControl
    {
        private Context _context;
        public TimeTrackerCalendarMonth(Context context, int LayoutWidth, int LayoutHeight) : base(context, LayoutWidth, LayoutHeight)
        {
            _context = context;
        }
        public override CalendarMonthHeaderControl CreateHeaderControl(Context context, int width, int height)
        {
            return new TimeTrackerMonthHeader(context) { LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(width, height) };
        }
        public override CalendarMonthDaysControl CreateMonthDaysControl(Context context, int width, int height)
        {
            return new TimeTrackerMonthDays(context) { LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(width, height) };
        }
    }
}
