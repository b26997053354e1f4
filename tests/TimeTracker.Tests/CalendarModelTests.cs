using System;
using System.Linq;
using Weltador.Uma.Controls.CalendarControl;
using Xunit;

// The app keeps static state (Resolver, the device, the app parameters), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeTracker.Tests
{
    /// <summary>
    /// The 002 calendar model: month grids under the weekday names, and the selection rules.
    /// </summary>
    public class CalendarModelTests
    {
        [Theory]
        [InlineData(DayOfWeek.Sunday)]
        [InlineData(DayOfWeek.Monday)]
        public void EachMonthStartsUnderItsOwnWeekdayName(DayOfWeek startDay)
        {
            var calendar = new CalendarDefinition(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31), startDay);
            var names = calendar.WeekdayNames.ToList();

            Assert.Equal(startDay, calendar.CurrentWeekDays.First().DayOfWeek);
            Assert.Contains(DateTime.Today, calendar.CurrentWeekDays);
            foreach (var month in calendar.AllMonths)
            {
                var first = month.Days.First();
                Assert.Equal(first.Date.ToString("ddd"), names[month.PreviousMonthDays.Count()]);
                Assert.Equal(0, (month.PreviousMonthDays.Count() + month.Days.Count() + month.NextMonthDays.Count()) % 7);
            }
        }

        [Fact]
        public void SelectionFollowsTheCalendarRules()
        {
            var calendar = new CalendarDefinition(new DateTime(2026, 3, 1), new DateTime(2026, 5, 31), DayOfWeek.Monday);
            var first = calendar.GetCalendarDay(new DateTime(2026, 3, 10));
            var second = calendar.GetCalendarDay(new DateTime(2026, 3, 11));

            Assert.True(first.RequestSingleSelectDay());
            Assert.Equal(new[] { first }, calendar.SelectedDays);
            Assert.True(first.RequestSingleSelectDay());
            Assert.Empty(calendar.SelectedDays);

            // Multi-select on: a swipe-down request adds to the selection; off: it replaces it.
            first.RequestSingleSelectDay();
            second.RequestMultiSelectDay();
            Assert.Equal(new[] { first, second }, calendar.SelectedDays);
            calendar.MultiSelectDays = false;
            Assert.Empty(calendar.SelectedDays);
            first.RequestSingleSelectDay();
            second.RequestMultiSelectDay();
            Assert.Equal(new[] { second }, calendar.SelectedDays);

            // The last day of the range is accepted with a time of day; a day after it is refused.
            calendar.SelectSingleDay(new DateTime(2026, 5, 31, 15, 30, 0));
            Assert.Equal(new DateTime(2026, 5, 31), calendar.SelectedDay.Date);
            Assert.Throws<ArgumentException>(() => calendar.SelectSingleDay(new DateTime(2026, 6, 1)));
        }
    }
}
