// Stand-in for Android.App.Application.IActivityLifecycleCallbacks (Android host API)
using Android.OS;

namespace Android.App
{
    public partial class Application
    {
        /// <summary>
        /// Told about every activity's lifecycle steps.
        /// </summary>
        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityStarted(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityStopped(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityDestroyed(Activity activity);
        }
    }
}
