/*
 * Keeps track of the foreground activity by registering itself for the application's activity
 * lifecycle callbacks. A resumed activity becomes current, and a pause clears it only if the
 * paused activity is the current one. The other callbacks do nothing.
 */
using Android.App;
using Android.OS;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Tracks the foreground activity through the application's activity lifecycle callbacks.
    /// </summary>
    public class ActivityService : Java.Lang.Object, IActivityService, Application.IActivityLifecycleCallbacks
    {
        public ActivityService(Application application)
        {
            // Registering here means that an activity already resumed before construction is not
            // current until it resumes again.
            application.RegisterActivityLifecycleCallbacks(this);
        }

        public Activity CurrentActivity { get; private set; }

        #region Lifecycle callbacks

        public void OnActivityResumed(Activity activity)
        {
            CurrentActivity = activity;
        }

        public void OnActivityPaused(Activity activity)
        {
            // Because of this comparison, a pause of a non-current activity leaves CurrentActivity
            // unchanged, so a newer resumed one stays current.
            if (CurrentActivity == activity)
            {
                CurrentActivity = null;
            }
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        #endregion
    }
}
