/*
 * Declares an empty class that holds only a parameterless constructor.
 */
using Android.App;
using Android.Runtime;

namespace com.weltatro.timetracker10.android.Helper
{
    class OnMainThread
    {
        public OnMainThread()
        {
        }
    }
}
