/*
 * Launcher activity that sends the user to the first real screen and then closes. With no session
 * it opens the login screen, with an initialized session the main activity, and otherwise the sync
 * monitor. NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.OS;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Activities;
using Weltador.Uma.UI.Services;
using TimeTracker.Interfaces;
using com.weltatro.timetracker10.android.Screens;

namespace com.weltatro.timetracker10.android
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var app = Resolver.Resolve<ITimeTrackerApp>();
            var navigationService = Resolver.Resolve<INavigationService>();
            if (app.CurrentSession == null)
            {
                navigationService.NavigateToRoot<TimeTrackerLogin>();
            }
            else if (app.CurrentSession.IsInitialized)
            {
                navigationService.NavigateToRoot<MainActivity>();
            }
            else
            {
                navigationService.NavigateToRoot<SyncMonitor>();
            }

            // Closes the splash so that Back cannot return to it.
            Finish();
        }
    }
}
