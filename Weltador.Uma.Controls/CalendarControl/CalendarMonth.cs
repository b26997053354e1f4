using System;
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.UI.Observables;


namespace Weltador.Uma.Controls.CalendarControl
{
    /// <summary>
    /// One month of a calendar. Days holds only its own dates; PreviousMonthDays and NextMonthDays
    /// are padding set by CalendarDefinition and may hold nulls at the edges.
    /// </summary>
    public class CalendarMonth : ObservableBase, IEquatable<CalendarMonth>, IComparable<CalendarMonth>
    {
        public IEnumerable<CalendarDay> PreviousMonthDays { get; set; } = new CalendarDay[0];
        public IEnumerable<CalendarDay> NextMonthDays { get; set; } = new CalendarDay[0];

        private bool _selected;

        public CalendarMonth(CalendarDefinition calendar, DateTime date)
        {
            ParentCalendar = calendar;
            Initialize(date);
        }

        public DateTime Date { get; private set; }

        public CalendarDefinition ParentCalendar { get; private set; }

        public IEnumerable<CalendarDay> Days { get; private set; }

        public string Name { get { return Date.ToString("MMM"); } }

        public string LongName { get { return Date.ToString("MMMM"); } }

        /// <summary>
        /// The year uses the "00" format, which only pads, so it still shows all four digits.
        /// </summary>
        public string Title { get { return string.Format("{0} {1:00}", Name, Year); } }

        public string LongTitle { get { return string.Format("{0} {1}", LongName, Year); } }

        public int DaysInMonth { get { return DateTime.DaysInMonth(Year, Month); } }

        public int Month { get { return Date.Month; } }

        public int Year { get { return Date.Year; } }

        /// <summary>
        /// Compared by month date through the overloaded ==, not by reference.
        /// </summary>
        public bool IsFirstMonth { get { return this == ParentCalendar.AllMonths.First(); } }

        public bool IsLastMonth { get { return this == ParentCalendar.AllMonths.Last(); } }

        public bool IsCurrentMonth { get { return Days.Any(i => (DateTime)i == DateTime.Now.Date); } }

        /// <summary>
        /// IsInPast and IsInFuture look at this month's own days only and ignore the padding.
        /// </summary>
        public bool IsInPast { get { return (DateTime)Days.Last() < DateTime.Now.Date; } }

        public bool IsInFuture { get { return (DateTime)Days.First() > DateTime.Now.Date; } }

        public bool Contains(DateTime day)
        {
            return Days.Any(i => (DateTime)i == day.Date);
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            internal set
            {
                // An early exit on an unchanged value, so SelectedMonthChanged runs only on real
                // changes.
                if (_selected == value)
                {
                    return;
                }
                if (SetProperty(ref _selected, value, "Selected"))
                {
                    // let the derived classes have a chance to update and notify UI
                    SelectedMonthChanged();
                }
            }
        }

        protected virtual void SelectedMonthChanged()
        {
        }

        /// <summary>
        /// Date has to be set before DaysInMonth, Year and Month are read. Each day is linked back
        /// to this month so its titles can use the month name.
        /// </summary>
        private void Initialize(DateTime date)
        {
            Date = date.FirstDayOfMonth();
            var days = new CalendarDay[DaysInMonth];
            // CreateDay is virtual, so derived calendars can supply their own day types.
            for (var i = 0; i < DaysInMonth; i++)
            {
                days[i] = ParentCalendar.CreateDay(ParentCalendar, new DateTime(Year, Month, i + 1));
                days[i].CalendarMonth = this;
            }
            Days = days;
        }

        #region IEquatable<CalendarMonth>


        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(CalendarMonth other)
        {
            return this == other;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            var other = obj as CalendarMonth;
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return Equals(other);
        }
        #endregion

        #region Implementation of IComparable<CalendarMonth>

        public static bool operator >(CalendarMonth operand1, CalendarMonth operand2)
        {
            return !IsNull(operand1) && operand1.CompareTo(operand2) == 1;
        }

        public static bool operator <(CalendarMonth operand1, CalendarMonth operand2)
        {
            return IsNull(operand1) || operand1.CompareTo(operand2) == -1;
        }

        public static bool operator >=(CalendarMonth operand1, CalendarMonth operand2)
        {
            return !IsNull(operand1) && operand1.CompareTo(operand2) >= 0;
        }

        public static bool operator <=(CalendarMonth operand1, CalendarMonth operand2)
        {
            return IsNull(operand1) || operand1.CompareTo(operand2) <= 0;
        }

        public static bool operator ==(CalendarMonth operand1, CalendarMonth operand2)
        {
            return IsNull(operand1)
                       ? IsNull(operand2)
                       : operand1.CompareTo(operand2) == 0;
        }

        public static bool operator !=(CalendarMonth operand1, CalendarMonth operand2)
        {
            return IsNull(operand1)
                       ? !IsNull(operand2)
                       : operand1.CompareTo(operand2) != 0;
        }

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="other"/> parameter.Zero This object is equal to <paramref name="other"/>. Greater than zero This object is greater than <paramref name="other"/>. 
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public int CompareTo(CalendarMonth other)
        {
            if (other != null)
            {
                return Date.CompareTo(other.Date);
            }
            return 1;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            return Date.GetHashCode();
        }

        private static bool IsNull(CalendarMonth obj)
        {
            return ReferenceEquals(obj, null);
        }

        #endregion

    }
}
