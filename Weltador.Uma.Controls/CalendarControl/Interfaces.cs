/*
 * Declares the two contracts of the calendar. ICalendarDefinition is the model: its date range,
 * months and days, weekday names and week start, non-working days and selection state, plus
 * factory and selection methods. ICalendar is the control-facing side, with a command, an enabled
 * flag and selection by date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Weltador.Uma.Controls.CalendarControl
{
    public interface ICalendarDefinition
    {
        IEnumerable<CalendarMonth> AllMonths { get; }
        IEnumerable<CalendarDay> AllDays { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
        int TotalMonths { get; }
        int TotalDays { get; }
        IEnumerable<string> WeekdayNames { get; }
        IEnumerable<DateTime> CurrentWeekDays { get; }
        IEnumerable<DayOfWeek> RecurrentNonWorkingDays { get; set; }
        /// <summary>
        /// The read-only system start differs from the settable calendar start, which is the value
        /// the ToSystemDayOfWeek and ToCalendarDayOfWeek extensions take to map between the two.
        /// </summary>
        DayOfWeek SystemStartDayOfWeek { get; }
        DayOfWeek CalendarStartDayOfWeek { get; set; }
        bool CanSelectRecurrentNonWorkingDays { get; set; }
        bool MultiSelectDays { get; set; }
        CalendarDay SelectedDay { get; }
        IEnumerable<CalendarDay> SelectedDays { get; }
        CalendarMonth SelectedMonth { get; }

        /// <summary>
        /// The factories take the concrete CalendarDefinition, not the interface.
        /// </summary>
        CalendarMonth CreateMonth(CalendarDefinition calendar, DateTime month);
        CalendarDay CreateDay(CalendarDefinition calendar, DateTime date);

        void SelectMonth(DateTime? date);
        void SelectSingleDay(DateTime? date);
        void SelectManyDays(IEnumerable<DateTime> dates);
        bool SingleSelectDay(CalendarDay day);
    }

    public interface ICalendar
    {
        ICommand Command { get; set; }
        CalendarMonth SelectedMonth { get; }
        CalendarDay SelectedDay { get; }
        IEnumerable<CalendarDay> SelectedDays { get; }
        bool Enabled { get; set; }

        void SelectDay(DateTime? date);
        void SelectDays(IEnumerable<DateTime> days);
        void SelectMonth(DateTime month);
    }
}
