/*
 * Date and weekday helpers for the calendar, plus small collection tests. The two DayOfWeek
 * conversions undo each other. One maps a position counted from a chosen week start to the real
 * weekday, and the other maps back. Both wrap through 7, so results stay in 0..6. The membership
 * helpers differ on null: HasAny returns false for a null sequence, while In and IsIn pass the
 * values to LINQ Contains, which throws on a null source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Weltador.Uma.Controls.CalendarControl
{
    public static class ExtensionMethods
    {
        public static int DaysInMonth(this DateTime date)
        {
            return DateTime.DaysInMonth(date.Year, date.Month);
        }

        public static DateTime FirstDayOfMonth(this DateTime date)
        {
            // The result drops the time of day and has an Unspecified Kind.
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime LastDayOfMonth(this DateTime date)
        {
            // For any date in February 2024, DaysInMonth gives 29, so the result is 29 February
            // with the time dropped.
            return new DateTime(date.Year, date.Month, DaysInMonth(date));
        }
        
        public static DayOfWeek ToSystemDayOfWeek(this DayOfWeek dayOfWeek, DayOfWeek calendarStartDayOfWeek)
        {
            int dayOfWeekIndex = (int) dayOfWeek;
            int calendarStartIndex = (int) calendarStartDayOfWeek;
            // Position 1 with a Monday (1) start gives 2, Tuesday. Position 6 with a Monday start
            // gives 7, which wraps to 0, Sunday.
            int systemIndex = dayOfWeekIndex + calendarStartIndex;

            if (systemIndex >= 7)
            {
                return (DayOfWeek) systemIndex - 7;
            }

            return (DayOfWeek) systemIndex;
        }

        public static DayOfWeek ToCalendarDayOfWeek(this DayOfWeek dayOfWeek, DayOfWeek calendarStartDayOfWeek)
        {
            int dayOfWeekIndex = (int) dayOfWeek;
            int calendarStartIndex = (int) calendarStartDayOfWeek;
            // Sunday (0) with a Monday (1) start gives -1, which wraps to 6, the last position of
            // the calendar week.
            int calendarIndex = dayOfWeekIndex - calendarStartIndex;

            if (calendarIndex < 0)
            {
                return (DayOfWeek) calendarIndex + 7;
            }

            return (DayOfWeek) calendarIndex;
        }

        public static int OffsetFrom(this DayOfWeek day, DayOfWeek other)
        {
            int myIndex = (int) day;
            int otherIndex = (int) other;

            // Wednesday (3) from Monday (1) gives 3. Sunday (0) from Tuesday (2) gives -1, which
            // wraps to 6.
            int offset = myIndex - otherIndex + 1;

            if (offset < 0)
            {
                return offset + 7;
            }

            return offset;
        }

        public static DateTime ToUtc(this DateTime dateTime)
        {
            // ToUniversalTime treats a value of Unspecified Kind as local time, so results of
            // FirstDayOfMonth are shifted by the local offset.
            return dateTime.ToUniversalTime();
        }

        public static bool In<T>(this T value, params T[] values)
            where T: struct
        {
            return values.Contains(value);
        }

        public static bool HasAny<T>(this IEnumerable<T> list)
        {
            // The null check comes first, so a null list gives false instead of throwing.
            return list != null && list.Any();
        }

        public static bool HasAny<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            return list != null && list.Any(predicate);
        }

        public static bool IsIn<T>(this T value, params T[] values)
            where T : struct
        {
            return values.Contains(value);
        }

        public static bool IsIn<T>(this T value, IEnumerable<T> values)
            where T : struct
        {
            return values.Contains(value);
        }
    }
}
