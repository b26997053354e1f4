/*
 * Builds a calendar of whole months and tracks which month and days are selected. Initialize
 * widens the given range to full months and creates each month through the overridable
 * CreateMonth; each month creates its days through CreateDay. It then fills each month's leading
 * and trailing grid cells from neighbouring months. SelectMonth and the day-selection methods
 * share one lock and set Selected on months and days. The days call back into DayChanged, and the
 * internal events pass month, day and view requests on to CalendarVM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.UI.Observables;

namespace Weltador.Uma.Controls.CalendarControl
{
    public class CalendarDefinition : ObservableBase, ICalendarDefinition
    {
        public bool SuppressUiUpdates { get; set; }

        public bool IsMultiSelectDayAction { get; private set; }

        public IEnumerable<CalendarMonth> AllMonths { get; private set; }

        /// <summary>
        /// Rebuilt on every read by flattening each month's own Days and sorting by CalendarDay's
        /// comparison, which orders by Date. Padding days from PreviousMonthDays and NextMonthDays
        /// are not included.
        /// </summary>
        public IEnumerable<CalendarDay> AllDays { get { return AllMonths.SelectMany(i => i.Days).OrderBy(i => i); } }

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public int TotalMonths { get; private set; }

        public int TotalDays { get { return AllDays.Count(); } }

        public IEnumerable<string> WeekdayNames { get; private set; }

        /// <summary>
        /// Cached per calendar date: the seven dates are rebuilt only when the cache is empty or
        /// today's date differs from the date stored with it. A later change to
        /// CalendarStartDayOfWeek therefore shows only once the date changes.
        /// </summary>
        public IEnumerable<DateTime> CurrentWeekDays
        {
            get
            {
                var now = DateTime.Now.Date;
                if (_currentWeekDays == null || _currentWeekDaysCreated != now)
                {
                    _currentWeekDays = GetCurrentWeekDays();
                    _currentWeekDaysCreated = now;
                }
                return _currentWeekDays;
            }
        }

        public bool CanSelectRecurrentNonWorkingDays { get; set; } = true;

        public IEnumerable<DayOfWeek> RecurrentNonWorkingDays
        {
            get
            {
                return _recurrentNonWorkingDays;
            }
            set
            {
                SetProperty(ref _recurrentNonWorkingDays, value, "RecurrentNonWorkingDays");
            }
        }

        /// <summary>
        /// CalendarDay.IsRecurrentNonWorkingDay checks a day's DayOfWeek against this list, and
        /// CanSelectRecurrentNonWorkingDays decides whether such days can be selected.
        /// </summary>
        private IEnumerable<DayOfWeek> _recurrentNonWorkingDays = new List<DayOfWeek> { DayOfWeek.Saturday, DayOfWeek.Sunday };

        public DayOfWeek SystemStartDayOfWeek { get { return DayOfWeek.Sunday; } }

        public DayOfWeek CalendarStartDayOfWeek { get; set; }

        #region Selection Properties


        public bool MultiSelectDays
        {
            get
            {
                return _multiSelectDays;
            }
            set
            {
                // Only switching from on to off clears the selection, since SetProperty must
                // report a change and value must be false; turning it on keeps the current days.
                if (SetProperty(ref _multiSelectDays, value, "MultiSelectDays") && !value)
                {
                    // reset the selected days
                    DeSelectAllDays();
                }
            }
        }

        /// <summary>
        /// SelectedDays is ordered by date, so this is the latest selected day, or null when none
        /// is selected.
        /// </summary>
        public CalendarDay SelectedDay
        {
            get
            {
                return SelectedDays.LastOrDefault();
            }
        }

        public IEnumerable<CalendarDay> SelectedDays
        {
            get
            {
                return AllDays.Where(i => i.Selected).OrderBy(i => (DateTime)i);
            }
        }

        public CalendarMonth SelectedMonth
        {
            get
            {
                return AllMonths.SingleOrDefault(i => i.Selected);
            }
        }
        private bool _multiSelectDays = true;
        #endregion

        #region Events

        /// <summary>
        /// Raised from inside this class; CalendarVM subscribes to them and re-raises them as its
        /// own public events.
        /// </summary>
        internal EventHandler<DayEventArgs> OnViewDay;
        internal EventHandler<MonthEventArgs> OnSelectedMonthChanged;
        internal EventHandler<DayEventArgs> OnDayChanged;

        #endregion

        #region Construction

        public CalendarDefinition(DateTime from, DateTime to, DayOfWeek startDayOfWeek)
        {
            Initialize(from, to, startDayOfWeek);
        }

        #endregion

        #region Helpers

        public bool Contains(DateTime day)
        {
            return AllDays.Any(i => (DateTime)i == day.Date);
        }

        /// <summary>
        /// Called from Initialize for each month; override it together with CreateDay to build
        /// derived month and day types.
        /// </summary>
        public virtual CalendarMonth CreateMonth(CalendarDefinition calendar, DateTime month)
        {
            return new CalendarMonth(this, month);
        }

        public virtual CalendarDay CreateDay(CalendarDefinition calendar, DateTime date)
        {
            return new CalendarDay(calendar, date);
        }

        #endregion

        #region Selection Methods

        /// <summary>
        /// Selects the month provided
        /// </summary>
        /// <param name="date">The date of the month to select. 
        ///  This function will change the date to the first day of the month.
        /// Pass null to de-select the currently selcted month (if any). If null no month will be selected </param>
        public void SelectMonth(DateTime? date)
        {
            lock (_selectionLockObject)
            {
                var oldSelecteMonth = SelectedMonth;
                // The date is reduced to the first of its month so it can match
                // CalendarMonth.Date. Null becomes DateTime.MinValue, so in any normal range no
                // month matches and every month is deselected.
                var sanitisedSelectedDate = date != null ? date.Value.FirstDayOfMonth() : DateTime.MinValue;
                foreach (var each in AllMonths)
                {
                    each.Selected = each.Date == sanitisedSelectedDate;
                }
                // The CalendarMonth operators compare by Date and handle null, so the event fires
                // only on a real change, including a change to or from no month.
                if (SelectedMonth != oldSelecteMonth)
                {
                    OnSelectedMonthChanged?.Invoke(this, new MonthEventArgs(SelectedMonth));
                    OnPropertyChanged("SelectedMonth");
                }
            }
        }

        /// <summary>
        /// Select the passed day, passing null will de-select any selected days
        /// </summary>
        /// <param name="date"> The date of the day to select, MultipleDayselect must be on, SelectedDays must be null</param>
        /// <exception cref="ArgumentException">MultiSelect is off and multiple days were selected</exception>
        /// <exception cref="ArgumentException">A Selected date is out of range</exception>
        public void SelectSingleDay(DateTime? date)
        {
            lock (_selectionLockObject)
            {
                // SelectManyDays takes the same lock again; a C# lock is re-entrant on the same
                // thread, so the nested call does not block.
                SelectManyDays(date != null ? new[] { date.Value } : new DateTime[0]);
            }
        }

        /// <summary>
        /// Select the passed days, passing null will de-select any selected days
        /// </summary>
        /// <param name="dates"> The date of the day to select, MultipleDayselect must be on</param>
        /// <exception cref="ArgumentException">MultiSelect is off and multiple days were selected</exception>
        /// <exception cref="ArgumentException">A Selected date is out of range</exception>
        public void SelectManyDays(IEnumerable<DateTime> dates)
        {
            lock (_selectionLockObject)
            {
                var selectedDates = dates ?? new DateTime[0];
                // Both checks run before any day changes, so a rejected call leaves the selection
                // untouched. Count includes duplicates, so the same date given twice is rejected
                // when multi-select is off.
                if (!MultiSelectDays && selectedDates.Count() > 1)
                {
                    throw new ArgumentException("MultiSelect is off and multiple days were selected ");
                }

                // The bounds are whole months, so 15 March is accepted in a March to May calendar.
                if (selectedDates.Any(i => i < StartDate) || selectedDates.Any(i => i.Date > EndDate))
                {
                    throw new ArgumentException("A Selected date is out of range");
                }

                // reset the selected days not in selected dates
                foreach (var each in SelectedDays.Where(i => !selectedDates.Contains((DateTime)i)))
                {
                    // Days that stay selected are skipped here, so no DayChanged is raised for
                    // them.
                    each.Selected = false;
                }
                // now select the days
                foreach (var each in selectedDates.Select(i => GetCalendarDay(i)))
                {
                    // This path does not check CanBeSelected, unlike SingleSelectDay and
                    // MultiSelectDay, so disabled or non-working days can be selected from code.
                    each.Selected = true;
                }
                NotifySelectedDaysChanged();
            }
        }

        /// <summary>
        /// Toggles a day: a selected day is only deselected, while an unselected day replaces the
        /// whole selection. It returns false with nothing changed when the day cannot be selected.
        /// </summary>
        public bool SingleSelectDay(CalendarDay day)
        {
            lock (_selectionLockObject)
            {
                if (!day.CanBeSelected)
                {
                    return false;
                }
                if (day.Selected)
                {
                    UnSelectDay(day, false);
                }
                else
                {
                    DeSelectAllDays();
                    SelectDay(day, false);
                }
                NotifySelectedDaysChanged();
                return true;
            }
        }

        public CalendarDay GetCalendarDay(DateTime date)
        {
            return AllDays.SingleOrDefault(i => (DateTime)i == date.Date);
        }

        /// <summary>
        /// Matches only a month's Date, which is the first of the month, so any other day of that
        /// month returns null.
        /// </summary>
        public CalendarMonth GetCalendarMonth(DateTime date)
        {
            return AllMonths.SingleOrDefault(i => i.Date == date.Date);
        }

        /// <summary>
        /// Like SingleSelectDay, but other selected days are kept while MultiSelectDays is on; when
        /// it is off, selecting a day first clears the rest.
        /// </summary>
        internal bool MultiSelectDay(CalendarDay day)
        {
            lock (_selectionLockObject)
            {
                if (!day.CanBeSelected)
                {
                    return false;
                }

                if (day.Selected)
                {
                    UnSelectDay(day, true);
                }
                else
                {
                    if (!MultiSelectDays)
                    {
                        // De Select All or the Currently SelectedDay
                        DeSelectAllDays();
                    }
                    SelectDay(day, true);
                }
                NotifySelectedDaysChanged();
                return true;
            }
        }

        private void NotifySelectedDaysChanged()
        {
            OnPropertyChanged("SelectedDays");
        }

        private void SelectDay(CalendarDay day, bool isMultiSelect)
        {
            if (day.Selected)
            {
                return;
            }
            // The flag is true only while Selected is being set, so code run by that change, such
            // as AfterSelectedDayChanged or DayChanged handlers, can tell which kind of request
            // caused it.
            IsMultiSelectDayAction = isMultiSelect;
            day.Selected = true;
            IsMultiSelectDayAction = false;
        }

        private void UnSelectDay(CalendarDay day, bool isMultiSelect)
        {
            if (!day.Selected)
            {
                return;
            }
            IsMultiSelectDayAction = isMultiSelect;
            day.Selected = false;
            IsMultiSelectDayAction = false;
        }

        private void DeSelectAllDays()
        {
            // SelectedDays ends in OrderBy, which reads its whole source before yielding, so
            // clearing Selected inside this loop does not disturb the enumeration.
            foreach (var each in SelectedDays.Where(i => i.Selected))
            {
                each.Selected = false;
            }
        }

        internal void RequestViewDay(CalendarDay day)
        {
            OnViewDay?.Invoke(this, new DayEventArgs(day));
        }

        #endregion

        #region Implemenation of ICaledarDefinition

        /// <summary>
        /// Called by CalendarDay when its Selected value changes or IsDirty is set.
        /// </summary>
        public void DayChanged(CalendarDay day)
        {
            OnDayChanged?.Invoke(this, new DayEventArgs(day));
        }

        #endregion

        #region Initialisation
        /// <summary>
        /// Order matters: CalendarStartDayOfWeek is set before CurrentWeekDays is first read so the
        /// cached week uses it, and all months must exist before padding days can be borrowed from
        /// neighbours.
        /// </summary>
        protected virtual void Initialize(DateTime from, DateTime to, DayOfWeek startDayOfWeek)
        {
            StartDate = from.FirstDayOfMonth();
            EndDate = to.LastDayOfMonth();
            if (StartDate > EndDate)
            {
                throw new Exception(string.Format("Invalid date range - '{0}' to '{1}'", StartDate, EndDate));
            }
            CalendarStartDayOfWeek = startDayOfWeek;
            // The week array is taken now, but the ddd names are formatted only when WeekdayNames
            // is enumerated, in the culture current then.
            WeekdayNames = CurrentWeekDays.Select(i => string.Format("{0:ddd}", i));
            TotalMonths = CalculateNumberOfMonths();
            var allMonths = new CalendarMonth[TotalMonths];
            var date = StartDate;
            for (var i = 0; i < TotalMonths; i++)
            {
                allMonths[i] = CreateMonth(this, date);
                date = date.AddDays(date.DaysInMonth());
            }
            AllMonths = allMonths;
            AddPreviousAndNextMonthsDays();
        }

        private DateTime _currentWeekDaysCreated;
        private IEnumerable<DateTime> _currentWeekDays;

        /// <summary>
        /// Pads each month to whole weeks. The first and last months get arrays of nulls of the
        /// needed length instead of borrowed days.
        /// </summary>
        private void AddPreviousAndNextMonthsDays()
        {
            // populate the leading days from the last days of the previous month
            var index = 0;
            foreach (var month in AllMonths)
            {
                // The number of cells before day 1 in a week starting on CalendarStartDayOfWeek;
                // the double Reverse takes the previous month's last that many days in date order.
                var offsetOfLeadingDays = (int)month.Days.First().DayOfWeek.ToCalendarDayOfWeek(CalendarStartDayOfWeek);
                var previousMonth = index == 0 ? null : AllMonths.Skip(index - 1).FirstOrDefault();
                if (offsetOfLeadingDays > 0)
                {
                    month.PreviousMonthDays = previousMonth == null
                                                  ? new CalendarDay[offsetOfLeadingDays]
                                                  : previousMonth.Days.Reverse().Take(offsetOfLeadingDays).Reverse();
                }

                var nextMonth = AllMonths.Skip(index + 1).FirstOrDefault();
                // Example: 3 leading cells plus 31 days is 34, 34 % 7 is 6, so 1 trailing day;
                // with 0 leading cells and 28 days, 28 % 7 is 0 and the result is 7.
                var offsetOfTrailngDays = Math.Abs(7 - ((offsetOfLeadingDays + month.DaysInMonth) % 7));
                // A result of 7 means the month already ends on a full week, so NextMonthDays
                // stays empty.
                if (offsetOfTrailngDays > 0 && offsetOfTrailngDays < 7)
                {
                    month.NextMonthDays = nextMonth == null
                                              ? new CalendarDay[offsetOfTrailngDays]
                                              : nextMonth.Days.Take(offsetOfTrailngDays);
                }
                index++;
            }
        }

        private int CalculateNumberOfMonths()
        {
            var totalMonthCount = 0;
            // Counts one month per step from StartDate while the step date is before EndDate.
            for (var date = StartDate; date < EndDate; date = date.AddDays(date.DaysInMonth()))
            {
                totalMonthCount++;
            }
            return totalMonthCount;
        }

        private IEnumerable<DateTime> GetCurrentWeekDays()
        {
            var allWeekDays = new DateTime[7];
            var now = DateTime.Now.Date;
            // Gives the start of the week containing today.
            var startOfCurrentWeek = now.AddDays(-(int)now.DayOfWeek.ToCalendarDayOfWeek(CalendarStartDayOfWeek));
            for (var i = 0; i < 7; i++)
            {
                allWeekDays[i] = startOfCurrentWeek.AddDays(i);
            }
            return allWeekDays;
        }



        #endregion

        #region Helpers

        private object _selectionLockObject = new object();

        #endregion
    }
}
