// Stand-in for Android.App.Activity (Android host API)
using System;
using System.Reflection;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// A screen: its lifecycle is run by the device; it holds a content view, a title and an
    /// options menu, and can start other activities (for a result) and finish.
    /// </summary>
    public class Activity : Context
    {
        private HostMenu _optionsMenu;
        private string _title;

        public Activity()
        {
            ContentRoot = new FrameLayout(this);
        }

        #region Properties
        public Intent Intent { get; set; }

        public string Title
        {
            // With no Label on the [Activity] attribute the title here falls back to the class
            // name, whereas Android uses the application's label.
            get { return _title ?? GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? GetType().Name; }
            set { _title = value; }
        }

        public Window Window { get; } = new Window();

        public Application Application => Device.Current.Application;

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        /// <summary>
        /// The root all content views are put in.
        /// </summary>
        internal FrameLayout ContentRoot { get; }

        /// <summary>
        /// The options menu once created, null when OnCreateOptionsMenu declined it.
        /// </summary>
        internal HostMenu OptionsMenu => _optionsMenu;

        internal bool IsResumed { get; private set; }

        internal bool IsStarted { get; private set; }

        internal Activity ResultTo { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }
        #endregion

        #region Content
        public virtual void SetContentView(int layoutResID)
        {
            ContentRoot.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, ContentRoot, true);
        }

        public virtual void SetContentView(View view)
        {
            ContentRoot.RemoveAllViews();
            ContentRoot.AddView(view);
        }

        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            ContentRoot.RemoveAllViews();
            ContentRoot.AddView(view, @params);
        }

        public virtual View FindViewById(int id) => ContentRoot.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => ContentRoot.FindViewById<T>(id);
        #endregion

        #region Navigation
        /// <summary>
        /// Marks the activity finishing; it is closed after the current callback returns.
        /// </summary>
        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                Device.Current.Post(() => Device.Current.FinishActivity(this));
            }
        }

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void StartActivityForResult(Intent intent, int requestCode) => Device.Current.StartActivity(this, intent, requestCode);

        public void RunOnUiThread(Action action) => Device.Current.RunOnUiThread(action);

        public virtual void OnBackPressed() => Finish();
        #endregion

        #region Lifecycle
        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));

        protected virtual void OnStart() => Application?.Dispatch(c => c.OnActivityStarted(this));

        protected virtual void OnResume() => Application?.Dispatch(c => c.OnActivityResumed(this));

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause() => Application?.Dispatch(c => c.OnActivityPaused(this));

        protected virtual void OnStop() => Application?.Dispatch(c => c.OnActivityStopped(this));

        protected virtual void OnDestroy() => Application?.Dispatch(c => c.OnActivityDestroyed(this));

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>
        /// The saved-state bundle is always null here, so OnCreate never sees saved state, unlike
        /// Android, which passes the saved bundle when it recreates an activity.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);

        internal void PerformStart()
        {
            IsStarted = true;
            OnStart();
        }

        internal void PerformResume()
        {
            IsResumed = true;
            OnResume();
            OnPostResume();
            if (_optionsMenu == null)
            {
                CreateOptionsMenu();
            }
        }

        internal void PerformPause()
        {
            IsResumed = false;
            OnPause();
        }

        internal void PerformStop()
        {
            IsStarted = false;
            OnStop();
        }

        internal void PerformDestroy()
        {
            IsFinishing = true;
            IsDestroyed = true;
            OnDestroy();
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        #endregion

        #region Options menu
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>
        /// Builds the options menu again (once the activity has shown it).
        /// </summary>
        public virtual void InvalidateOptionsMenu()
        {
            if (_optionsMenu != null)
            {
                CreateOptionsMenu();
            }
        }

        private void CreateOptionsMenu()
        {
            var menu = new HostMenu();
            _optionsMenu = menu;
            // OnPrepareOptionsMenu runs only right after OnCreateOptionsMenu here, unlike Android,
            // which calls it again each time the menu is about to be shown.
            if (!OnCreateOptionsMenu(menu) || !OnPrepareOptionsMenu(menu))
            {
                menu.Clear();
            }
        }
        #endregion
    }
}
