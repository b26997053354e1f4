/*
 * Wraps a CalendarDefinition for a view. It forwards selection calls and reads to the definition
 * and adds month-to-month and day-to-day navigation. In the constructor it subscribes to the
 * definition's internal events and re-raises them through overridable handlers as this class's
 * public events. DayEventArgs and MonthEventArgs carry the day or month with those events.
 */
using System;
using System.Collections.Generic;
using Weltador.Uma.UI.Observables;


namespace Weltador.Uma.Controls.CalendarControl
{
    /// <summary>
    /// Handles general Calendar buisness logic and gui actions
    /// </summary>
    public class CalendarVM : ViewModelBase
    {
        #region Events

        public EventHandler<MonthEventArgs> OnSelectedMonthChanged;
        public EventHandler<DayEventArgs> OnDayChanged;
        public EventHandler<DayEventArgs> OnDayActionRequest;

        #endregion

        public CalendarVM(CalendarDefinition calendar)
        {
            Calendar = calendar;
            Initialize();
        }

        public CalendarDefinition Calendar { get; private set; }

        public CalendarMonth PreviousMonth
        {
            get
            {
                if (Calendar.SelectedMonth == null)
                {
                    return null;
                }
                // SelectedMonth.Date is the first of its month, so adding a month gives the first
                // of the neighbouring month, which GetCalendarMonth matches exactly. Beyond the
                // first or last month the result is null.
                return Calendar.GetCalendarMonth(Calendar.SelectedMonth.Date.AddMonths(-1));
            }
        }

        public CalendarMonth NextMonth
        {
            get
            {
                if (Calendar.SelectedMonth == null)
                {
                    return null;
                }
                return Calendar.GetCalendarMonth(Calendar.SelectedMonth.Date.AddMonths(1));
            }
        }

        public CalendarDay GetDay(DateTime day)
        {
            // Dates outside StartDate to EndDate return null without scanning the days.
            return day < Calendar.StartDate || day > Calendar.EndDate ? null : Calendar.GetCalendarDay(day);
        }

        /// <summary>
        /// Returns null at StartDate; for other dates GetCalendarDay also returns null when the
        /// previous date is not in the calendar.
        /// </summary>
        public CalendarDay GetPreviousDay(DateTime day)
        {
            if (day == Calendar.StartDate)
            {
                return null;
            }
            return Calendar.GetCalendarDay(day.AddDays(-1));
        }

        public CalendarDay GetNextDay(DateTime day)
        {
            if (day == Calendar.EndDate)
            {
                return null;
            }
            return Calendar.GetCalendarDay(day.AddDays(1));
        }

        /// <summary>
        /// Does nothing when no month is selected or the selected month is the first one.
        /// </summary>
        public void SelectPreviousMonth()
        {
            var previousMonth = PreviousMonth;
            if (previousMonth != null)
            {
                SelectMonth(previousMonth.Date);
            }
        }

        public void SelectNextMonth()
        {
            var nextMonth = NextMonth;
            if (nextMonth != null)
            {
                SelectMonth(nextMonth.Date);
            }
        }

        public void SelectMonth(DateTime? date)
        {
            Calendar.SelectMonth(date);
        }

        /// <summary>
        /// SelectSingleDay throws ArgumentException for an out-of-range date, and null clears the
        /// day selection.
        /// </summary>
        public void SelectDay(DateTime? date)
        {
            Calendar.SelectSingleDay(date);
        }

        /// <summary>
        /// Null clears the selection; more than one date with multi-select off, or any date out of
        /// range, throws ArgumentException before anything changes.
        /// </summary>
        public void SelectDays(IEnumerable<DateTime> dates)
        {
            Calendar.SelectManyDays(dates);
        }

        public CalendarDay SelectedDay
        {
            get
            {
                return Calendar.SelectedDay;
            }
        }

        public IEnumerable<CalendarDay> SelectedDays
        {
            get
            {
                return Calendar.SelectedDays;
            }
        }

        public CalendarMonth SelectedMonth
        {
            get
            {
                return Calendar.SelectedMonth;
            }
        }

        /// <summary>
        /// Override these handlers to react to definition events; calling the base keeps the public
        /// event firing.
        /// </summary>
        protected virtual void HandleSelectedMonthChanged(CalendarMonth month)
        {
            OnSelectedMonthChanged?.Invoke(this, new MonthEventArgs(month));
        }

        protected virtual void HandleDayChanged(CalendarDay day)
        {
            OnDayChanged?.Invoke(this, new DayEventArgs(day));
        }

        protected virtual void HandleDayActionRequest(CalendarDay day)
        {
            OnDayActionRequest?.Invoke(this, new DayEventArgs(day));
        }

        private void Initialize()
        {
            // Each subscription unwraps the event args and passes the day or month to the matching
            // virtual handler.
            Calendar.OnSelectedMonthChanged += (s, e) => HandleSelectedMonthChanged(e.Month);
            Calendar.OnDayChanged += (s, e) => HandleDayChanged(e.Day);
            Calendar.OnViewDay += (s, e) => HandleDayActionRequest(e.Day);
        }
    }

    /// <summary>
    /// The internal constructor means only code in this assembly, such as CalendarDefinition and
    /// CalendarVM, creates these.
    /// </summary>
    public class DayEventArgs : EventArgs
    {
        internal DayEventArgs(CalendarDay day)
        {
            Day = day;
        }

        public CalendarDay Day { get; private set; }
    }

    public class MonthEventArgs : EventArgs
    {
        internal MonthEventArgs(CalendarMonth month)
        {
            Month = month;
        }

        public CalendarMonth Month { get; private set; }
    }
}
