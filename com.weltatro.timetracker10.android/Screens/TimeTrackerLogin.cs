/*
 * Configures the shared Login screen for TimeTracker: its name, icon and icon tint, the About
 * screen its about link opens, and that try-me mode is offered. Every time the screen resumes, it
 * turns try-me mode off in ApplicationData.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Activities;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using TimeTracker.Core;
using TimeTracker.Core.Auth;
using TimeTracker.Core.Data;
using TimeTracker.Interfaces;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Screens
{
    [Activity(Label = "Login")]
    public class TimeTrackerLogin : Login
    {
        protected override NavigationLocation AboutNavigationLocation
        {
            // Builds a new location on each read, pointing at the same activity as
            // NavigationLocations.About.
            get { return NavigationLocation.FromActivity<TimeTrackerAbout>(); }
        }

        protected override string AppName { get { return TimeTracker.Localisation.Resources.TimeTracker; } }
        protected override int? AppIcon { get { return Resource.Drawable.TT_Login_TimeTracker; } }

         protected override Color? AppIconColorFilter
        {
            get
            {
                return new Color(ContextCompat.GetColor(this, Resource.Color.umaBarColor));
            }
        }

        protected override bool TryMeModeAvailable { get { return true; } }

        protected override void OnResume()
        {
            base.OnResume();
            // Set after base.OnResume on every resume, so coming back to login, as the menu's
            // logout does, leaves the app out of try-me mode.
            ApplicationData.Instance.InTryMeMode = false;
        }
    }
}
