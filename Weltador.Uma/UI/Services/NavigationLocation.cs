using System;
using Android.App;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// A place the app can navigate to: an activity type.
    /// </summary>
    public class NavigationLocation
    {
        private NavigationLocation(Type activityType)
        {
            ActivityType = activityType;
        }

        public Type ActivityType { get; }

        public static NavigationLocation FromActivity<TActivity>() where TActivity : Activity
        {
            return new NavigationLocation(typeof(TActivity));
        }
    }
}
