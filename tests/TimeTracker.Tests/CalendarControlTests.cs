using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Gestures;
using Android.Host;
using Android.OS;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The 003 calendar control in an activity on the device: taps, swipes and long presses go
    /// through the control's own touch handling to the 002 calendar model.
    /// </summary>
    public class CalendarControlTests
    {
        [Fact]
        public void DayCellsAndMonthSwipesDriveTheCalendar()
        {
            using (var device = new Device())
            {
                var calendar = device.Start<CalendarActivity>().Calendar;
                var definition = new CalendarDefinition(new DateTime(2026, 3, 1), new DateTime(2026, 5, 31), DayOfWeek.Monday);
                var command = new RecordingCommand();
                var gestures = Path.GetTempFileName();
                File.WriteAllText(gestures, "swipe_left: 1,0 -> 0,0\nswipe_right: 0,0 -> 1,0\n");
                calendar.GestureLib = GestureLibraries.FromFile(gestures);
                Assert.True(calendar.GestureLib.Load());
                // A month swipe before a view model is set does nothing.
                device.Swipe(calendar, "left");
                calendar.Model = new CalendarVM(definition);
                calendar.Command = command;
                calendar.SelectMonth(new DateTime(2026, 3, 1));
                device.Settle();
                var march10 = definition.GetCalendarDay(new DateTime(2026, 3, 10));
                var march11 = definition.GetCalendarDay(new DateTime(2026, 3, 11));

                // Tap selects the day, a second tap clears it, a swipe down on another cell adds it,
                // also after sideways drags over that cell turned the month and back.
                device.Tap("10");
                Assert.Equal(new[] { march10 }, definition.SelectedDays);
                device.Tap("10");
                Assert.Empty(definition.SelectedDays);
                device.Tap("10");
                var cell = device.Find("11");
                device.Swipe(cell, "left");
                device.Swipe(cell, "right");
                device.Swipe("11", "down");
                Assert.Equal(new[] { march10, march11 }, definition.SelectedDays);

                // A long press runs the calendar's command for that day.
                device.LongTap("12");
                Assert.Equal(new DateTime(2026, 3, 12), command.Days.Single().Date);
                Assert.Equal(new[] { march10, march11 }, definition.SelectedDays);

                // Swiping the month left shows the next month.
                device.Swipe(calendar, "left");
                Assert.Equal(new DateTime(2026, 4, 1), definition.SelectedMonth.Date);
                Assert.Contains(definition.SelectedMonth.LongTitle, device.Screen());
                File.Delete(gestures);
            }
        }

        /// <summary>
        /// A screen showing one calendar.
        /// </summary>
        public class CalendarActivity : Activity
        {
            public TestCalendar Calendar { get; private set; }

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Calendar = new TestCalendar(this, 1080, 1000);
                SetContentView(Calendar);
            }
        }

        /// <summary>
        /// The calendar with its view model settable from outside.
        /// </summary>
        public class TestCalendar : Calendar
        {
            public TestCalendar(Context context, int width, int height) : base(context, width, height)
            {
            }

            public CalendarVM Model
            {
                get { return VM; }
                set { VM = value; }
            }
        }

        /// <summary>
        /// Records the days the command ran for.
        /// </summary>
        private sealed class RecordingCommand : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public List<CalendarDay> Days { get; } = new List<CalendarDay>();

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => Days.Add((CalendarDay)parameter);
        }
    }
}
