using System;
using System.Globalization;
using System.Linq;
using Weltador.Uma.UI.Observables;

namespace Weltador.Uma.Controls.CalendarControl
{
    /// <summary>
    /// A single date in a CalendarDefinition, stored without its time part. Equality, ordering and
    /// hashing all go by Date alone, so two instances for the same date compare equal.
    /// </summary>
    public class CalendarDay : ObservableBase, IEquatable<CalendarDay>, IComparable<CalendarDay>
    {
        public bool Enabled { get; internal set; } = true;

        private bool _isDirty;
        private bool _selected;

        public CalendarDay(CalendarDefinition calendar, DateTime date)
        {
            Calendar = calendar;
            Date = date.Date;
        }

        protected CalendarDefinition Calendar { get; private set; }

        /// <summary>
        /// Setting this always raises PropertyChanged and the calendar's DayChanged, even when the
        /// value is unchanged; SetDirty changes the flag without either notification.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
                Calendar.DayChanged(this);
            }
        }

        public bool HasNotifiableErrors { get; set; }

        public DateTime Date { get; private set; }

        public CalendarMonth CalendarMonth { get; internal set; }

        public string ShortTitle { get { return Date.ToString("d"); } }

        /// <summary>
        /// CalendarMonth is set only by CalendarMonth when it builds its days, so a day created
        /// elsewhere throws here until it is attached.
        /// </summary>
        public string Title { get { return string.Format("{0} {1}", DayOfMonth, CalendarMonth.Name); } }

        public string LongTitle { get { return string.Format("{0}, {1} {2}", LongName, DayOfMonth, CalendarMonth.LongTitle); } }

        public string Name { get { return Date.ToString("ddd"); } }

        public string LongName { get { return Date.ToString("dddd"); } }

        public DayOfWeek DayOfWeek { get { return Date.DayOfWeek; } }

        public int DayOfMonth { get { return Date.Day; } }

        public int DayOfYear { get { return Date.DayOfYear; } }

        /// <summary>
        /// Uses the current culture's week rule and first day of week, not the calendar's
        /// CalendarStartDayOfWeek, so numbering follows the device locale.
        /// </summary>
        public int WeekNumber { get { return DateTimeFormatInfo.CurrentInfo.Calendar.GetWeekOfYear(Date, DateTimeFormatInfo.CurrentInfo.CalendarWeekRule, DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek); } }

        public int Month { get { return Date.Month; } }

        public int Year { get { return Date.Year; } }

        public virtual bool CanBeSelected
        {
            get
            {
                // A recurring non-working day can be selected only when the calendar allows it; a
                // disabled day is never selectable.
                return Enabled && (!IsRecurrentNonWorkingDay || IsRecurrentNonWorkingDay && Calendar.CanSelectRecurrentNonWorkingDays);
            }
        }

        public bool IsToday
        {
            get
            {
                // Compared against the local clock on every read, so the value changes at midnight
                // without any notification.
                return Date == DateTime.Now.Date;
            }
        }

        public bool IsInPast
        {
            get
            {
                return Date < DateTime.Now.Date;
            }
        }

        public bool IsInFuture
        {
            get
            {
                return Date > DateTime.Now.Date;
            }
        }

        public bool IsInCurrentWeek
        {
            get
            {
                return Calendar.CurrentWeekDays.Any(i => i == Date);
            }
        }

        public bool IsRecurrentNonWorkingDay
        {
            get
            {
                return Calendar.RecurrentNonWorkingDays.Any(i => i == DayOfWeek);
            }
        }

        public bool IsVisibleInUi { get; set; }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            internal set
            {
                // Side effects run only on a real change, so setting the same value again raises
                // no DayChanged.
                if (SetProperty(ref _selected, value, "Selected"))
                {
                    AfterSelectedDayChanged();
                    Calendar.DayChanged(this);
                }
            }
        }

        /// <summary>
        /// Returns false without touching the selection when a derived type refuses the request or
        /// the day cannot be selected.
        /// </summary>
        public bool RequestSingleSelectDay()
        {
            if (!CanRequestSingleSelectDay)
            {
                return false;
            }
            return Calendar.SingleSelectDay(this);
        }

        public bool RequestMultiSelectDay()
        {
            if (!CanRequestMultiSelectDay)
            {
                return false;
            }
            return Calendar.MultiSelectDay(this);
        }

        public void SetDirty(bool value)
        {
            _isDirty = value;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1:yyyy-MMM-dd}", GetType(), Date);
        }

        protected virtual bool CanRequestSingleSelectDay { get { return true; } }

        protected virtual bool CanRequestMultiSelectDay { get { return true; } }

        public void RequestViewSelectedDay()
        {
            Calendar.RequestViewDay(this);
        }

        protected virtual void AfterSelectedDayChanged()
        {
        }

        public static explicit operator DateTime(CalendarDay day)
        {
            return day.Date;
        }

        #region Implementation of IEquatable<CalenderDay>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(CalendarDay other)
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
            var other = obj as CalendarDay;
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return Equals(other);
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

        #endregion

        #region Implementation of IComparable<in CalenderDay>

        /// <summary>
        /// The null rules are one-sided: a null left operand is less than anything and never
        /// greater, while a non-null left operand is greater than null because CompareTo returns 1.
        /// </summary>
        public static bool operator >(CalendarDay operand1, CalendarDay operand2)
        {
            return !IsNull(operand1) && operand1.CompareTo(operand2) == 1;
        }

        public static bool operator <(CalendarDay operand1, CalendarDay operand2)
        {
            return IsNull(operand1) || operand1.CompareTo(operand2) == -1;
        }

        public static bool operator >=(CalendarDay operand1, CalendarDay operand2)
        {
            return !IsNull(operand1) && operand1.CompareTo(operand2) >= 0;
        }

        public static bool operator <=(CalendarDay operand1, CalendarDay operand2)
        {
            return IsNull(operand1) || operand1.CompareTo(operand2) <= 0;
        }

        public static bool operator ==(CalendarDay operand1, CalendarDay operand2)
        {
            return IsNull(operand1)
                       ? IsNull(operand2)
                       : operand1.CompareTo(operand2) == 0;
        }

        public static bool operator !=(CalendarDay operand1, CalendarDay operand2)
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
        public int CompareTo(CalendarDay other)
        {
            // This null test goes through the overloaded != operator; it ends at IsNull, so there
            // is no recursion.
            if (other != null)
            {
                return Date.CompareTo(other.Date);
            }
            return 1;
        }

        private static bool IsNull(CalendarDay obj)
        {
            return ReferenceEquals(obj, null);
        }

        #endregion
    }
}
