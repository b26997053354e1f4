// Stand-in for Android.Support.V4.App.Fragment (Android host API)
using Android.Content;
using Android.OS;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V4.App
{
    /// <summary>
    /// A part of an activity with its own view and lifecycle, run by the FragmentManager.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        public AView View { get; internal set; }

        public bool IsResumed { get; internal set; }

        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        /// <summary>
        /// Overrides need not call the base method here, but Android throws SuperNotCalledException
        /// when a fragment's lifecycle override skips it.
        /// </summary>
        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual AView OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
