using System;
using TimeTracker.Data;
using Weltador.Uma.Controls.CalendarControl;

namespace TimeTracker.Core
{
    /// <summary>
    /// A calendar day with the server's plan of that day, which decides whether the day may be
    /// edited and confirmed. The calendar view model and the day's view model keep the plan
    /// current.
    /// </summary>
    public class TimeTrackerDay : CalendarDay
    {
        public TimeTrackerDay(CalendarDefinition calendar, DateTime date) : base(calendar, date)
        {
        }

        /// <summary>
        /// The plan of the day as last loaded, or null when the server sent none.
        /// </summary>
        internal EmpDailyScheduleRow Schedule { get; set; }

        public bool EnableDayEditOptions => Schedule != null && Schedule.IsEditable && !Schedule.Confirmed;

        public bool EnableConfirmationOptions => Schedule != null && Schedule.IsConfirmable;

        public static implicit operator DateTime(TimeTrackerDay day)
        {
            return day.Date;
        }
    }
}
