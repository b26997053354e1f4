/*
 * Drives the app through its start-up and session flows inside an AppDevice and asserts on which
 * activity is on top and on the rendered screen text. Each test creates its own AppDevice in a
 * using declaration, so it starts at the login screen and is disposed when the test ends. Where a
 * result appears asynchronously after a UI action, the test waits with WaitUntil and passes the
 * screen dump as the failure message. Where the switch should already be done, it compares Top
 * directly.
 */
using System;
using Android.Widget;
using com.weltatro.timetracker10.android.Controls;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Services;
using TimeTracker.Data;
using Weltador.Uma.Framework;
using Xunit;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The start-up and session jobs of the app (JOBS.md 1–5, 18–20), run in the device as a user runs them.
    /// </summary>
    public class StartupJobTests
    {
        /// <summary>
        /// Gives the type name of the current activity, or null when there is none, so tests can
        /// compare it with activity class names to tell which screen is showing.
        /// </summary>
        private static string Top(AppDevice app) => app.Device.CurrentActivity?.GetType().Name;

        [Fact]
        public void StartUpRoutesToLoginTheSyncMonitorOrHome()
        {
            using var app = new AppDevice();
            Assert.Equal("TimeTrackerLogin", Top(app));

            // A session kept from an earlier run whose first sync never finished (the server no longer knows its token).
            new UserSession { ServerUrl = app.Server.Url, UserName = "anna", Token = "unknown" }.Save(AppDataSettings.Current.DataFolder);
            // Restart makes start-up read the saved session, and a session whose token the server
            // rejects must send the app to SyncMonitor rather than to home or login.
            app.Restart();
            Assert.Equal("SyncMonitor", Top(app));

            // Deleting the session file brings start-up back to login so SignIn can run. The
            // restart after it reuses that sign-in's session and must land on MainActivity.
            UserSession.Delete(AppDataSettings.Current.DataFolder);
            app.Restart();
            app.SignIn();
            app.Restart();
            Assert.True(app.Device.WaitUntil(() => Top(app) == "MainActivity"), app.Device.Screen());
        }

        [Fact]
        public void SignInRefusesAWrongPasswordOrAnEmptyUserNameAndOpensHomeWithTheRightOne()
        {
            using var app = new AppDevice();
            app.Device.Type("User name", "anna");
            app.Device.Type("Password", "wrong");
            app.Device.Tap("Sign in");
            Assert.True(app.Device.WaitUntil(() => app.Device.Screen().Contains("Wrong user name or password.")), app.Device.Screen());

            // Clearing the user name after the wrong-password attempt checks the separate
            // required-field message. The app must still be on login before the valid SignIn.
            app.Device.Type("User name", "");
            app.Device.Tap("Sign in");
            Assert.True(app.Device.WaitUntil(() => app.Device.Screen().Contains("Required")), app.Device.Screen());
            Assert.Equal("TimeTrackerLogin", Top(app));

            app.SignIn();
        }

        [Fact]
        public void TryMeSignsInToTheDemoAccountAndHomeOpensOnTheDemoDate()
        {
            using var app = new AppDevice();
            app.Device.Tap("Try me");
            // Demo sign-in gets a 20000 timeout instead of WaitUntil's default.
            Assert.True(app.Device.WaitUntil(() => Top(app) == "MainActivity", 20000), app.Device.Screen());

            Assert.True(ApplicationData.Instance.InTryMeMode);
            // The demo date must differ from today and must match the calendar's selected day,
            // which shows that home opened on the demo date and not the real one.
            Assert.NotEqual(DateTime.Today, ApplicationData.Instance.TryMeDateNow);
            Assert.Equal(ApplicationData.Instance.TryMeDateNow, app.Device.Find<TimeTrackerCalender>("TimeTrackerCalender").SelectedDay.Date);
        }

        [Fact]
        public void AFlaggedUserChangesThePasswordAndTheNewOneWorksNextTime()
        {
            using var app = new AppDevice();
            app.Device.Type("User name", "ben");
            app.Device.Type("Password", "ben123");
            app.Device.Tap("Sign in");
            // This account is expected to be flagged for a password change, so signing in opens
            // exactly one dialog instead of going home.
            Assert.True(app.Device.WaitUntil(() => app.Device.Dialogs.Count == 1), app.Device.Screen());
            Assert.Contains("Change password", app.Device.Screen());

            app.Device.Type("New password", "ben456");
            app.Device.Type("Repeat the new password", "ben456");
            app.Device.Tap("OK");
            Assert.True(app.Device.WaitUntil(() => Top(app) == "MainActivity", 20000), app.Device.Screen());

            app.Device.Menu("Menu");
            app.Device.Tap("Logout");
            // Logging out and signing in with the new password shows that the change was kept.
            app.SignIn("ben", "ben456");
        }

        [Fact]
        public void TheSyncMonitorShowsPendingChangesAndASyncReturnsHome()
        {
            using var app = new AppDevice();
            app.SignIn();
            // The note row is inserted directly through the database controller, bypassing the UI,
            // so it is listed in the monitor as a created change waiting to sync.
            Resolver.Resolve<IAppDatabaseController>().CreateDataContext().Insert(new TimeRegNotesRow { AccountDate = DateTime.Today, NoteText = "pending" });

            app.Device.Menu("Menu");
            app.Device.Tap("Sync monitor");
            Assert.Equal("SyncMonitor", Top(app));
            Assert.Contains("Synchronized", app.Device.Screen());
            Assert.Contains("(Created)", app.Device.Screen());
            // Tapping the pending entry opens the note's editor showing the stored text, and Back
            // must return to the monitor.
            app.Device.Tap("(Created)");
            Assert.Equal("TimeRegNotes", Top(app));
            Assert.Equal("pending", app.Device.Find<EditText>("Note").Text);
            app.Device.Back();
            Assert.Equal("SyncMonitor", Top(app));

            app.Device.Tap("Sync now");
            Assert.True(app.Device.WaitUntil(() => Top(app) == "MainActivity"), app.Device.Screen());
            // After Sync now returns home, no pending transitions may remain.
            Assert.Empty(Resolver.Resolve<IAppDatabaseController>().GetPendingTransitions());
        }

        [Fact]
        public void AboutShowsNameIconAndVersionFromLoginAndFromTheDrawer()
        {
            using var app = new AppDevice();
            app.Device.Tap("About");
            Assert.Equal("TimeTrackerAbout", Top(app));
            // The screen text renders images as bracketed markers, so the icon is checked by its
            // resource name.
            Assert.Contains("[img TT_About_TimeTracker]", app.Device.Screen());
            Assert.NotNull(app.Device.Find("TimeTracker"));
            Assert.NotNull(app.Device.Find("Version 1.0"));

            // About must open both before sign-in and from the drawer on home.
            app.Device.Back();
            app.SignIn();
            app.Device.Menu("Menu");
            app.Device.Tap("About");
            Assert.Equal("TimeTrackerAbout", Top(app));
        }

        [Fact]
        public void LogoutEndsTheSessionAndLeavesOnlyLogin()
        {
            using var app = new AppDevice();
            app.SignIn();
            app.Device.Menu("Menu");
            app.Device.Tap("Logout");
            Assert.True(app.Device.WaitUntil(() => Top(app) == "TimeTrackerLogin"), app.Device.Screen());
            // Exactly one remaining activity means logout closed home rather than just pushing
            // login on top. The restart then checks that no session survives.
            Assert.Single(app.Device.Activities);

            app.Restart();
            Assert.Equal("TimeTrackerLogin", Top(app));
        }

        [Fact]
        public void TheDrawerOnHomeShowsTheHeaderAndItsEntries()
        {
            using var app = new AppDevice();
            app.SignIn();
            app.Device.Menu("Menu");

            Assert.Equal("TimeTracker", app.Device.Find<TextView>("umaAppNameTextView").Text);
            Assert.Equal("1.0", app.Device.Find<TextView>("umaAppVersionTextView").Text);
            Assert.Contains("[img TT_AppIcon]", app.Device.Screen());
            // A positive height shows that each drawer entry is laid out, not merely present.
            Assert.True(app.Device.Find("Sync monitor").Height > 0);
            Assert.True(app.Device.Find("About").Height > 0);
            Assert.True(app.Device.Find("Logout").Height > 0);
        }
    }
}
