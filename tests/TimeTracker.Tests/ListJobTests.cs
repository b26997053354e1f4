/*
 * Drives the list screens of an AppDevice signed in as the ordinary account, reaching each one
 * from Home's context menu or the day details and checking rendered text against the local data.
 * The project-hour, work-order and day-balance tests first select a working day with SelectWorkDay
 * and then move between days with swipes. The add and delete steps poll with WaitUntil, since
 * their results show up on the screen only after a refresh. The absence-limit test also checks
 * that a sync run after the screen is closed leaves that screen's table untouched, and the layout
 * test checks that a chosen list variant takes effect.
 */
using System;
using System.Linq;
using Android.Host;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using TimeTracker.Data;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Framework;
using Xunit;
using static TimeTracker.Tests.AppDevice;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The list jobs of the app signed in as anna, run in the device as a user runs them: project
    /// hours, work-order hours, day balances, absence requests, absence limits and the list layout designer.
    /// </summary>
    public class ListJobTests
    {
        [Fact]
        public void ProjectHoursListShowsTheDaySwipesAddsAndDeletes()
        {
            using var app = new AppDevice();
            app.SignIn();
            // One working day back, the day the project hours below belong to.
            var day = SelectWorkDay(app.Device, 1);
            app.Device.Tap("Project time");
            Assert.Equal("ProjectHoursList", app.Device.CurrentActivity.GetType().Name);
            var screen = app.Device.Screen();
            // P100 is expected to be listed before P200.
            Assert.True(screen.IndexOf("P100 Website relaunch") < screen.IndexOf("P200 Mobile app"), screen);
            Assert.Contains("[drawn: ●#FF96C03A | 4.00]", screen);

            // A left swipe moves to another day, where the P100 row is absent; a right swipe comes
            // back.
            app.Device.Swipe("Details", "left");
            Assert.DoesNotContain("Website relaunch", app.Device.Screen());
            app.Device.Swipe("Details", "right");
            Assert.Contains("Website relaunch", app.Device.Screen());

            app.Device.Menu("ic_add");
            app.Device.Tap("Project");
            app.Device.Pick("Internal training");
            app.Device.Type("Activity", "Review");
            app.Device.Type("Hours", "1.5");
            app.Device.Menu("Save");
            // The new row appears only after the list refreshes, so the test polls for it.
            Assert.True(app.Device.WaitUntil(() => app.Device.Screen().Contains("Review")), app.Device.Screen());

            app.Device.Tap("Design");
            app.Device.Tap("DeleteCommandButton");
            Assert.True(app.Device.WaitUntil(() => !app.Device.Screen().Contains("Website relaunch")), app.Device.Screen());
            Assert.Equal("ProjectHoursList", app.Device.CurrentActivity.GetType().Name);
            // Deleting the Design row removes P100 from the list, so Design was its only row;
            // Testing and the new Review remain, in that order.
            Assert.Equal(new[] { "Testing", "Review" }, AppData().GetForDay<ProjectTransactionRow>(day).Select(r => r.Activity));

            // Swiping onto a confirmed day (w-5) takes the add action away.
            for (var n = (day - WorkDay(-5)).Days; n > 0; n--)
            {
                // The count is in calendar days and each swipe moves one day back, so a weekend
                // between w-1 and w-5 is crossed too.
                app.Device.Swipe("Details", "right");
            }
            // The add icon is gone once the confirmed day is shown.
            Assert.DoesNotContain("ic_add", app.Device.Screen());
        }

        [Fact]
        public void WorkOrderHoursListFromDayDetailsShowsEachRowsHoursAddsAndDeletes()
        {
            using var app = new AppDevice();
            app.SignIn();
            var day = SelectWorkDay(app.Device, 1);
            app.Device.Menu("contextmenu_icon");
            app.Device.Pick("Show details of a selected day");
            app.Device.Tap("»#4");
            app.Device.Tap("Work order");
            Assert.Equal("WorkOrderHoursList", app.Device.CurrentActivity.GetType().Name);
            Assert.Contains("WO-1001 Repair cooling unit, Main Street 5", app.Device.Screen());
            // The chart on w-1 shows 1.50 hours of work orders.
            Assert.Contains("[drawn: ●#FF96C03A | 1.50]", app.Device.Screen());

            // w-2 is the day before, or the Friday before a Monday.
            for (var i = 0; i < 3 && !app.Device.Screen().Contains("WO-1002"); i++)
            {
                // At most three swipes right reach w-2, enough to step from a Monday back over the
                // weekend to Friday.
                app.Device.Swipe("lvWorkOrderHoursList", "right");
            }
            Assert.Contains("[drawn: ●#FF96C03A | 2.00]", app.Device.Screen());
            // The chart now shows w-2's 2.00 hours, not the 1.50 of w-1.
            Assert.DoesNotContain("[drawn: ●#FF96C03A | 1.50]", app.Device.Screen());

            app.Device.Menu("icons8_plus_filled_50");
            app.Device.Tap("Work order");
            app.Device.Pick("Install meter, Park Avenue 3");
            app.Device.Type("Hours", "2.5");
            app.Device.Menu("Save");
            // The new WO-1003 row appears only after the list refreshes, so the test polls for it.
            Assert.True(app.Device.WaitUntil(() => app.Device.Screen().Contains("WO-1003")), app.Device.Screen());

            app.Device.Tap("WO-1002 Annual service, Harbour Road 12");
            app.Device.Tap("DeleteCommandButton");
            Assert.True(app.Device.WaitUntil(() => !app.Device.Screen().Contains("WO-1002")), app.Device.Screen());
            Assert.Equal("WorkOrderHoursList", app.Device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void DayBalancesShowTheDaysLinesAndASwipeChangesDay()
        {
            using var app = new AppDevice();
            app.SignIn();
            var day = SelectWorkDay(app.Device, 1);
            app.Device.Menu("contextmenu_icon");
            app.Device.Pick("Show my balances");
            Assert.Equal("DayBalances", app.Device.CurrentActivity.GetType().Name);
            var screen = app.Device.Screen();
            // Only the weekday name and day number are matched, so the month and year format does
            // not matter.
            Assert.Contains($"{day:dddd}, {day.Day} ", screen);
            foreach (var balance in AppData().GetForDay<TimeBalanceValueRow>(day))
            {
                // Each balance row of the day must appear as a label followed by its value with
                // two decimals.
                Assert.Contains($"\"{balance.BalanceDescription}\"\n  TextView \"{balance.BalanceValue:0.00}\"", screen);
            }

            // A right swipe on the balances moves exactly one calendar day back.
            app.Device.Swipe("mainLayout", "right");
            Assert.Contains($"{day.AddDays(-1):dddd}, {day.AddDays(-1).Day} ", app.Device.Screen());
        }

        [Fact]
        public void AbsenceRequestListShowsBadgesAddsAndDeletes()
        {
            using var app = new AppDevice();
            app.SignIn();
            app.Device.Menu("contextmenu_icon");
            app.Device.Pick("Show all absence requests");
            Assert.Equal("AbsenceRequestList", app.Device.CurrentActivity.GetType().Name);
            var screen = app.Device.Screen();
            // Each of the five statuses is expected as a badge among the listed requests.
            foreach (var status in new[] { "Cancelled", "Registered", "Submitted", "Rejected", "Approved" })
            {
                Assert.Contains($"\"{status}\"", screen);
            }

            app.Device.Menu("ic_add");
            // The dates, 70 and 71 days ahead, are typed in yyyy-MM-dd form.
            app.Device.Type("From", DateTime.Today.AddDays(70).ToString("yyyy-MM-dd"));
            app.Device.Type("To", DateTime.Today.AddDays(71).ToString("yyyy-MM-dd"));
            app.Device.Tap("Absence type");
            app.Device.Pick("Sickness");
            app.Device.Menu("Save");
            // The new request shows the Synchronizing badge; with it the local table holds six
            // requests, and five again after the delete.
            Assert.True(app.Device.WaitUntil(() => app.Device.Screen().Contains("\"Synchronizing\"")), app.Device.Screen());
            Assert.Equal(6, AppData().GetAll<HolidayRequestRow>().Count);

            app.Device.Tap("Sickness");
            app.Device.Tap("DeleteCommandButton");
            Assert.True(app.Device.WaitUntil(() => !app.Device.Screen().Contains("Sickness")), app.Device.Screen());
            Assert.Equal(5, AppData().GetAll<HolidayRequestRow>().Count);
        }

        [Fact]
        public void AbsenceLimitsShowTheLimitsTable()
        {
            using var app = new AppDevice();
            app.SignIn();
            app.Device.Menu("contextmenu_icon");
            app.Device.Pick("Show my absence limits");
            Assert.Equal("ViewAbsenceLimits", app.Device.CurrentActivity.GetType().Name);
            var screen = app.Device.Screen();
            Assert.Contains("CellView \"Remaining\"", screen);
            foreach (var limit in AppData().GetAll<AbsenceLimitRow>())
            {
                // Each limit row must appear as five consecutive cells in column order: type,
                // entitlement, approved, requested and remaining.
                Assert.Contains($"CellView \"{limit.AbsenceTypeName}\"\n  CellView \"{limit.Entitlement}\"\n  CellView \"{limit.Approved}\"\n  CellView \"{limit.Requested}\"\n  CellView \"{limit.Remaining}\"", screen);
            }

            // Once the screen is closed, a sync no longer rebuilds its table.
            var limits = app.Device.Find<Android.Views.ViewGroup>("dayDetailsMasterLayout");
            // The table view is kept so the same view can be compared after the sync.
            var table = limits.GetChildAt(0);
            app.Device.Back();
            // This sync is started from the main menu's sync monitor rather than from the "!"
            // icon.
            app.Device.Menu("Menu");
            app.Device.Tap("Sync monitor");
            app.Device.Tap("Sync now");
            Assert.True(app.Device.WaitUntil(() => app.Device.CurrentActivity?.GetType().Name == "MainActivity" && !app.Device.Activities.Any(a => a.GetType().Name == "SyncMonitor")), app.Device.Screen());
            // The same view object in the closed screen's layout shows that the table was not
            // rebuilt.
            Assert.Same(table, limits.GetChildAt(0));
        }

        [Fact]
        public void LayoutDesignerShowsVariantsAndTheChosenOneIsUsed()
        {
            using var app = new AppDevice();
            app.SignIn();
            app.Device.Menu("contextmenu_icon");
            app.Device.Pick("Show all absence requests");
            app.Device.Menu("Layout");
            // The layout designer offers a Wide variant.
            Assert.Contains("Button* \"Wide\"", app.Device.Screen());
            app.Device.Back();
            // The default layout does not show the text that the Wide variant shows.
            Assert.DoesNotContain("Kindergarten closed", app.Device.Screen());

            app.Device.Menu("Layout");
            app.Device.Tap("Wide");
            Assert.Equal("AbsenceRequestList", app.Device.CurrentActivity.GetType().Name);
            // After Wide is chosen the list comes back and shows that text.
            Assert.Contains("Kindergarten closed", app.Device.Screen());
        }

        /// <summary>
        /// Selects on Home the working day that lies the given number of working days before the
        /// last working day up to today (the seed's w-n), and returns it.
        /// </summary>
        private static DateTime SelectWorkDay(Device device, int back)
        {
            var day = WorkDay(-back);
            var cell = Cell(device, day);
            // A tap on a selected day would clear it again, so the cell is tapped only when not
            // yet selected.
            if (!cell.Day.Selected)
            {
                device.Tap(cell);
            }
            return day;
        }
    }
}
