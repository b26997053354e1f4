// Stand-in for Android.Support.V4.App.FragmentManager (Android host API)
using System.Collections.Generic;
using Android.Views;

namespace Android.Support.V4.App
{
    /// <summary>
    /// Runs the fragments of an activity: adds them (up to the activity's state) and removes them,
    /// and passes the activity's lifecycle steps on.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            _activity = activity;
        }

        /// <summary>
        /// The whole lifecycle runs synchronously in this call, unlike Android, where fragments are
        /// added through a FragmentTransaction that is committed later on the main thread.
        /// </summary>
        internal void Add(Fragment fragment, ViewGroup container)
        {
            _fragments.Add(fragment);
            fragment.Activity = _activity;
            fragment.FragmentManager = this;
            fragment.OnCreate(null);
            fragment.View = fragment.OnCreateView(LayoutInflater.From(_activity), container, null);
            if (fragment.View != null)
            {
                container.AddView(fragment.View);
            }
            if (_activity.IsStarted)
            {
                fragment.OnStart();
            }
            if (_activity.IsResumed)
            {
                fragment.IsResumed = true;
                fragment.OnResume();
            }
        }

        internal void Remove(Fragment fragment, ViewGroup container)
        {
            if (fragment.IsResumed)
            {
                fragment.IsResumed = false;
                fragment.OnPause();
            }
            if (_activity.IsStarted)
            {
                fragment.OnStop();
            }
            if (fragment.View != null)
            {
                container.RemoveView(fragment.View);
            }
            fragment.OnDestroyView();
            fragment.OnDestroy();
            // Clearing Activity is all that stands for detaching; Android also calls OnDetach,
            // which this stub's Fragment lacks.
            fragment.Activity = null;
            _fragments.Remove(fragment);
        }

        internal void DispatchStart() => System.Array.ForEach(_fragments.ToArray(), f => f.OnStart());

        internal void DispatchResume() => System.Array.ForEach(_fragments.ToArray(), f =>
        {
            f.IsResumed = true;
            f.OnResume();
        });

        internal void DispatchPause() => System.Array.ForEach(_fragments.ToArray(), f =>
        {
            f.IsResumed = false;
            f.OnPause();
        });

        internal void DispatchStop() => System.Array.ForEach(_fragments.ToArray(), f => f.OnStop());

        internal void DispatchDestroy() => System.Array.ForEach(_fragments.ToArray(), f =>
        {
            f.OnDestroyView();
            f.OnDestroy();
        });
    }
}
