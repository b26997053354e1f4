/*
 * Drives Home and the day-details screens in an AppDevice signed in as the ordinary account,
 * tapping, swiping and typing as a user would and then reading the rendered screen or the local
 * data. Days are addressed by WorkDay offsets and found on the calendar through Cell. Several
 * tests change data and then call Sync, which goes through the sync monitor and waits until Home
 * is back, before checking row states. The helpers at the end find views inside a parent, read the
 * month title, open and list day-details sections and build the long day title that the details
 * screen shows.
 */
using System;
using System.Linq;
using Android.Views;
using TimeTracker.Core;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using TimeTracker.Data;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Framework;
using com.weltatro.timetracker10.android.Controls;
using Xunit;
using static TimeTracker.Tests.AppDevice;
using Strings = TimeTracker.Localisation.Resources;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The jobs of Home and the day details (calendar, totals, day details, clockings, wage-code
    /// hours, note, confirmation, lookups), run in the device as anna runs them.
    /// </summary>
    public class HomeJobTests
    {
        #region Jobs

        [Fact]
        public void CalendarShowsStatesSelectsDaysOpensDetailsAndChangesMonth()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            // The cell five working days back is expected to carry a check-mark icon, the mark of
            // a confirmed day.
            Assert.Contains(In<ProportionalCharacterIcon>(device, Cell(device, WorkDay(-5))), i => i.Icon == '✓');
            Assert.NotEqual(DayVM.DisplayState.Empty, In<StateDisplay>(device, Cell(device, WorkDay(-1))).Single().State);
            // The sync bulb must sit in the bottom fifth of its cell: for a cell 100 high, its Top
            // must be at least 80.
            Assert.True(In<SyncBulb>(device, Cell(device, WorkDay(-1))).Single().Top >= Cell(device, WorkDay(-1)).Height * 4 / 5);

            // A tap toggles the selection: the first tap selects the day, the second clears it,
            // and the third selects it again for the swipe below.
            device.Tap(Cell(device, WorkDay(-1)));
            Assert.True(Cell(device, WorkDay(-1)).Day.Selected);
            device.Tap(Cell(device, WorkDay(-1)));
            Assert.False(Cell(device, WorkDay(-1)).Day.Selected);
            device.Tap(Cell(device, WorkDay(-1)));
            // A downward swipe on a second day adds it to the selection instead of replacing it,
            // so both days end up selected.
            device.Swipe(Cell(device, WorkDay(-2)), "down");
            Assert.True(Cell(device, WorkDay(-1)).Day.Selected && Cell(device, WorkDay(-2)).Day.Selected);

            // A long tap opens the day details directly; Back returns to Home for the month
            // checks.
            device.LongTap(Cell(device, WorkDay(-1)));
            Assert.Equal("DayDetailsActivity", device.CurrentActivity.GetType().Name);
            device.Back();

            // The month title is read before and after the swipe, so the test does not depend on
            // the current month.
            var month = Title(device);
            device.Swipe("TimeTrackerCalender", "left");
            Assert.NotEqual(month, Title(device));
            // The header's back arrow undoes the left swipe, so the first title comes back.
            device.Tap("◀︎");
            Assert.Equal(month, Title(device));

            // The "!" sync icon opens a dialog on Home.
            device.Tap("!");
            Assert.Contains("-- dialog --", device.Screen());
        }

        [Fact]
        public void HomeWithoutAPlanShowsTheConfigurationError()
        {
            using var app = new AppDevice();
            // This account is expected to have no plan, so Home shows the configuration error
            // dialog instead of the calendar.
            app.SignIn("carl", "carl123");
            Assert.Contains("-- dialog: " + Strings.ConfigError + " --", app.Device.Screen());
        }

        [Fact]
        public void TotalsSumTheSelectedDaysAndOpenTheProjectList()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.Tap(Cell(device, WorkDay(-1)));
            // The second tap clears the only selection, so the totals panel shows the no-selection
            // text.
            device.Tap(Cell(device, WorkDay(-1)));
            Assert.Contains(Strings.NoDaySelectionText, device.Screen());

            device.Tap(Cell(device, WorkDay(-1)));
            device.Swipe(Cell(device, WorkDay(-2)), "down");
            var data = AppData();
            // The expected presence is summed from the local result rows of type Presence on both
            // days, with missing hours counted as zero.
            var presence = new[] { WorkDay(-1), WorkDay(-2) }.Sum(d => data.GetForDay<TimePersDiaryResultRow>(d).Where(r => r.WageType == WageCodeType.Presence).Sum(r => r.WageHours ?? 0));
            var screen = device.Screen();
            // Carriage returns are dropped so that a label followed by its value view matches on
            // any line ending; the plan of 16.00 is two selected days of 8 hours each.
            Assert.Contains("\"Plan\"\n  TextView \"16.00\"", screen.Replace("\r", ""));
            Assert.Contains($"\"Presence\"\n  TextView \"{presence:0.00}\"", screen.Replace("\r", ""));

            // Tapping w-2 again removes it, which leaves only w-1 selected when the project list
            // opens.
            device.Tap(Cell(device, WorkDay(-2)));
            Cell(device, WorkDay(-1));
            device.Tap(Strings.ProjectTime);
            Assert.Equal("ProjectHoursList", device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void DayDetailsShowTheDayItsSectionsAndChartsAndSwipeMovesADay()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.Tap(Cell(device, WorkDay(-1)));
            device.Menu("contextmenu_icon");
            device.Pick(Strings.HomeMenuDayDetails);
            Assert.Equal("DayDetailsActivity", device.CurrentActivity.GetType().Name);
            var screen = device.Screen();
            // The details screen must show the day's long title, every section header and the
            // first interval of the day.
            Assert.All(new[] { LongTitle(WorkDay(-1)), Strings.DayStatusHeaderIntervals, Strings.DayStatusHeaderResults, Strings.DayStatusHeaderNotes, Strings.JobHours, "08:00 - 12:00" },
                text => Assert.Contains(text, screen));
            Assert.Equal(2, device.Views.OfType<Weltador.Uma.Controls.Calendar.Android.Common.PieChart>().Count());
            // The chart's drawn segment is matched by its fill colour in the screen dump.
            Assert.Contains("ChartView* [drawn: ●#FF96C03A]", screen);

            device.Tap("!");
            Assert.Contains("-- dialog --", device.Screen());
            device.Back();
            // Swiping the pager right moves one working day back, from w-1 to w-2.
            device.Swipe("pager", "right");
            Assert.Contains(LongTitle(WorkDay(-2)), device.Screen());
        }

        [Fact]
        public void ClockingsAddChangeAndDeleteIntervalsAndTheHoursFollowTheSync()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.LongTap(Cell(device, WorkDay(-1)));
            // The In form is saved first so that the Out form below has an open interval to close.
            device.Tap(Strings.ButtonTitleIn);
            Assert.Equal(Strings.ClockingsIn, device.CurrentActivity.Title);
            device.Type("Start", "18:00");
            device.Menu("Save");
            device.Tap(Strings.ButtonTitleOut);
            Assert.Equal(Strings.ClockingsOut, device.CurrentActivity.Title);
            device.Type("End", "19:00");
            device.Menu("Save");
            // Tapping the new interval opens it in the edit form, where its end moves to 19:30.
            device.Tap("18:00 - 19:00");
            Assert.Equal(Strings.ClockingsEdit, device.CurrentActivity.Title);
            device.Type("End", "19:30");
            device.Menu("Save");
            Assert.Contains("18:00 - 19:30", device.Screen());
            // The absence form only needs to open here; Back leaves it without saving.
            device.Tap(Strings.ButtonTitleAbsence);
            Assert.Equal(Strings.ClockingsAbsence, device.CurrentActivity.Title);
            device.Back();

            // After the sync w-1 shows 9.50 presence: the day's 8 worked hours plus the 1.5 hours
            // of 18:00-19:30.
            Sync(device);
            device.Tap(Cell(device, WorkDay(-1)));
            Assert.Contains($"\"Presence\"\n  TextView \"9.50\"", device.Screen().Replace("\r", ""));
            device.LongTap(Cell(device, WorkDay(-1)));
            device.Tap("18:00 - 19:30");
            // A deleted interval stays on the screen, drawn struck through.
            device.Tap("DeleteCommandButton");
            Assert.Equal(Android.Graphics.PaintFlags.StrikeThruText, device.Find<Android.Widget.TextView>("18:00 - 19:30").PaintFlags);

            device.Back();
            // This tap clears w-1, so that only the two future days selected next receive the
            // absence.
            device.Tap(Cell(device, WorkDay(-1)));
            device.Tap(Cell(device, WorkDay(1)));
            device.Swipe(Cell(device, WorkDay(2)), "down");
            device.Menu("contextmenu_icon");
            device.Pick(Strings.HomeMenuRegisterAbsence);
            Assert.Equal(Strings.ClockingsAbsence, device.CurrentActivity.Title);
            device.Tap("Absence type");
            device.Pick("Holiday");
            device.Menu("Save");
            // One Holiday absence row is expected on each of the two selected days.
            Assert.Equal(2, AppData().GetForDays<TimePersDiaryClockingRow>(WorkDay(1), WorkDay(2)).Count(c => c.AbsenceType == "HOL"));
        }

        [Fact]
        public void WageCodeHoursAreAddedSyncedEditedAndDeleted()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.LongTap(Cell(device, WorkDay(-1)));
            device.Tap(Strings.ButtonTitleExceptionResults);
            Assert.Equal(Strings.EnterHours, device.CurrentActivity.Title);
            device.Tap("Wage code");
            device.Pick("Overtime 50%");
            device.Type("Hours", "1.25");
            // The new overtime row is saved locally; it only becomes Current once the sync below
            // has run.
            device.Menu("Save");

            Sync(device);
            var added = AppData().GetForDay<TimePersDiaryResultRow>(WorkDay(-1)).Single(r => r.WageCode == "OT50");
            Assert.Equal((1.25, SynchronizationState.Current), (added.WageHours, added.SyncState));

            device.LongTap(Cell(device, WorkDay(-1)));
            // The results section is collapsed and has to be opened before its line can be tapped.
            Expand(device, Strings.DayStatusHeaderResults);
            device.Tap("Overtime 50%");
            device.Type("Hours", "2");
            device.Menu("Save");
            Assert.Equal(2, AppData().Find<TimePersDiaryResultRow>(added.RowId).WageHours);
            device.Tap("Overtime 50%");
            device.Tap("DeleteCommandButton");
            // The extra true argument still returns the deleted row, which is only marked Deleted.
            Assert.Equal(SynchronizationState.Deleted, AppData().GetForDay<TimePersDiaryResultRow>(WorkDay(-1), true).Single(r => r.RowId == added.RowId).SyncState);
        }

        [Fact]
        public void DayNoteIsAddedEditedAndDeleted()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.LongTap(Cell(device, WorkDay(-2)));
            Expand(device, Strings.DayStatusHeaderNotes);
            // The empty notes section shows one visible line, and tapping it opens the note form.
            device.Tap(Lines(device, Strings.DayStatusHeaderNotes).Single());
            Assert.Equal(Strings.FormTitleNotes, device.CurrentActivity.Title);
            device.Type("Note", "Planning day");
            device.Menu("Save");
            Assert.Equal("Planning day", AppData().GetForDay<TimeRegNotesRow>(WorkDay(-2)).Single().NoteText);

            device.Tap("Planning day");
            device.Type("Note", "Planning and review");
            device.Menu("Save");
            Assert.Contains("Planning and review", device.Screen());
            device.Tap("Planning and review");
            device.Tap("DeleteCommandButton");
            // After the delete, the day's note query returns nothing.
            Assert.Empty(AppData().GetForDay<TimeRegNotesRow>(WorkDay(-2)));
        }

        [Fact]
        public void ConfirmingDaysFlipsCaptionsAndEntriesAndSyncs()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.Tap(Cell(device, WorkDay(-1)));
            device.Swipe(Cell(device, WorkDay(-2)), "down");
            device.Menu("contextmenu_icon");
            // Before the days are confirmed, the context menu offers no entry to remove a
            // confirmation.
            Assert.DoesNotContain(Strings.HomeMenuRemoveConfirmation, device.Screen());
            device.Pick(Strings.HomeMenuConfirm);
            device.Menu("contextmenu_icon");
            Assert.Contains(Strings.HomeMenuRemoveConfirmation, device.Screen());
            device.Back();

            device.LongTap(Cell(device, WorkDay(-1)));
            // On a confirmed day the In button is shown but cannot be clicked.
            Assert.False(device.Find<View>(Strings.ButtonTitleIn).Clickable);
            // Unconfirming w-1 on its details screen flips the button caption back to Confirm and
            // makes clocking possible again.
            device.Tap(Strings.ButtonTitleUnconfirm);
            Assert.Contains(Strings.ButtonTitleConfirm, device.Screen());
            Assert.True(device.Find<View>(Strings.ButtonTitleIn).Clickable);
            device.Back();
            Sync(device);
            // After the sync only w-2 is still confirmed, and its schedule row is in Current
            // state.
            Assert.Equal((false, true), (AppData().GetSchedule(WorkDay(-1)).Confirmed, AppData().GetSchedule(WorkDay(-2)).Confirmed));
            Assert.Equal(SynchronizationState.Current, AppData().GetSchedule(WorkDay(-2)).SyncState);
        }

        [Fact]
        public void LookupFieldsPickOrCancelAndRequiredFieldsAreRefused()
        {
            using var app = new AppDevice();
            app.SignIn();
            var device = app.Device;
            device.LongTap(Cell(device, WorkDay(-1)));
            device.Tap(Strings.ButtonTitleExceptionResults);
            // Saving the empty form is refused with a toast, and the form stays open.
            device.Menu("Save");
            Assert.Contains(Strings.ValidationRequired, device.LastToast);
            Assert.Equal("WageCodeHours", device.CurrentActivity.GetType().Name);

            device.Tap("Wage code");
            Assert.Contains("Travel time", device.Screen());
            // Cancel closes the lookup without a choice, so the button still shows its hint.
            device.Pick("Cancel");
            Assert.Empty(device.Dialogs);
            Assert.Equal("Wage code", device.Find<Android.Widget.Button>("Wage code").Hint);
            device.Tap("Wage code");
            device.Pick("Travel time");
            Assert.Equal("Travel time", device.Find<Android.Widget.Button>("Travel time").Text);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The views of type T inside the given view.
        /// </summary>
        private static T[] In<T>(Android.Host.Device device, View parent) where T : View => device.Views.OfType<T>().Where(v => IsIn(v, parent)).ToArray();

        /// <summary>
        /// Walks up the Parent chain until it reaches the given view or runs out of parents.
        /// </summary>
        private static bool IsIn(View view, View parent) => view == parent || (view.Parent is View p && IsIn(p, parent));

        /// <summary>
        /// Home is expected to hold exactly one month header; Single throws otherwise.
        /// </summary>
        private static string Title(Android.Host.Device device) => device.Views.OfType<CalendarMonthHeaderControl>().Single().MonthTitle;

        /// <summary>
        /// Syncs as a user does: the sync icon's popup link opens the sync monitor, "Sync now", and Home comes back.
        /// </summary>
        private static void Sync(Android.Host.Device device)
        {
            device.Tap("!");
            device.Tap(Strings.OpenSyncEditorLink);
            device.Tap("Sync now");
            // Passes when Home is current and no SyncMonitor activity is left; on a timeout the
            // screen dump is the failure message.
            Assert.True(device.WaitUntil(() => device.CurrentActivity?.GetType().Name == "MainActivity" && !device.Activities.Any(a => a.GetType().Name == "SyncMonitor")), device.Screen());
        }

        /// <summary>
        /// Opens a day-details section with its "»" button.
        /// </summary>
        private static void Expand(Android.Host.Device device, string section)
        {
            // The section header's grandparent holds the header row, and its child at index 1 is
            // the "»" button.
            device.Tap(((ViewGroup)device.Find(section).Parent.Parent).GetChildAt(1));
        }

        /// <summary>
        /// The lines shown in a day-details section.
        /// </summary>
        private static View[] Lines(Android.Host.Device device, string section)
        {
            var expando = (ViewGroup)device.Find(section).Parent.Parent.Parent;
            // Child 0 of the section is its header, so the lines start at index 1, and only
            // visible ones count.
            return Enumerable.Range(1, expando.ChildCount - 1).Select(expando.GetChildAt).Where(v => v.Visibility == ViewStates.Visible).ToArray();
        }

        /// <summary>
        /// Weekday name, day number, then month name and year, as the details screen titles a day.
        /// </summary>
        private static string LongTitle(DateTime day) => $"{day:dddd}, {day.Day} {day:MMMM yyyy}";

        #endregion
    }
}
