using System;
using Weltador.Uma.Controls.CalendarControl;

namespace TimeTracker.Core
{
    /// <summary>
    /// The calendar of the app: its days are TimeTrackerDays.
    /// </summary>
    public class TimeTrackerCalendarDefinition : CalendarDefinition
    {
        public TimeTrackerCalendarDefinition(DateTime from, DateTime to, DayOfWeek startDayOfWeek) : base(from, to, startDayOfWeek)
        {
        }

        public override CalendarDay CreateDay(CalendarDefinition calendar, DateTime date)
        {
            return new TimeTrackerDay(calendar, date);
        }
    }
}
