// Stand-in for Android.Support.V4.App.FragmentActivity (Android host API)
using Android.App;

namespace Android.Support.V4.App
{
    /// <summary>
    /// An activity with support fragments, which follow its lifecycle.
    /// </summary>
    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchStart();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.DispatchResume();
        }

        protected override void OnPause()
        {
            SupportFragmentManager.DispatchPause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.DispatchStop();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchDestroy();
            base.OnDestroy();
        }
    }
}
