// Part of the Android host stand-in: the console device that runs an app
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    /// <summary>
    /// The device: runs one app on its UI thread (the thread that creates it): the Application,
    /// the activity back stack with its lifecycle, dialogs and popups, and a layout pass after
    /// every input. Drive it with Tap/LongTap/Type/Swipe/Menu/Pick/Back/Wait and read Screen(),
    /// or hand it a console with Run.
    /// </summary>
    public sealed partial class Device : IDisposable
    {
        private static readonly AsyncLocal<Device> _current = new AsyncLocal<Device>();
        private readonly SynchronizationContext _previous;
        private readonly List<Activity> _activities = new List<Activity>();

        /// <summary>
        /// A device for the app assembly (null: no app, activities are started by type).
        /// </summary>
        public Device(Assembly app = null)
        {
            App = app;
            _current.Value = this;
            Resources = new Resources(app);
            Ui = new UiThread();
            _previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Ui);
        }

        #region State
        /// <summary>
        /// The device of this thread and the work it started (devices in parallel tests stay apart).
        /// </summary>
        public static Device Current => _current.Value;

        public Assembly App { get; }

        public Resources Resources { get; }

        public UiThread Ui { get; }

        public Application Application { get; private set; }

        /// <summary>
        /// The back stack, bottom first.
        /// </summary>
        public IReadOnlyList<Activity> Activities => _activities.AsReadOnly();

        public Activity CurrentActivity => _activities.LastOrDefault();

        /// <summary>
        /// The dialogs showing, topmost last.
        /// </summary>
        public IList<Dialog> Dialogs { get; } = new List<Dialog>();

        public PopupMenu Popup { get; internal set; }

        public string LastToast { get; internal set; }

        /// <summary>
        /// The view holding the current press (set by a touch down), for the long-press timeout.
        /// </summary>
        internal View PressedView { get; set; }
        #endregion

        #region Start
        /// <summary>
        /// Creates the app's [Application] class and starts its MainLauncher activity.
        /// </summary>
        public void Launch()
        {
            var types = App.GetTypes();
            var appType = types.First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var jniCtor = appType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            Application = (Application)(jniCtor != null ? jniCtor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(appType));
            Application.OnCreate();
            Start(types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        /// <summary>
        /// Starts an activity in a new task (as the launcher does) and settles.
        /// </summary>
        public Activity Start(Type activityType)
        {
            Application ??= new Application();
            StartActivity(Application, new Intent(Application, activityType).AddFlags(ActivityFlags.NewTask), -1);
            Settle();
            return CurrentActivity;
        }

        public T Start<T>() where T : Activity => (T)Start(typeof(T));

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(_previous);
            if (Current == this)
            {
                _current.Value = null;
            }
        }
        #endregion

        #region UI thread
        public void Post(Action action) => Ui.Post(_ => action(), null);

        public void RunOnUiThread(Action action)
        {
            if (Ui.IsCurrent)
            {
                action();
            }
            else
            {
                Post(action);
            }
        }

        /// <summary>
        /// Runs what is posted, a layout pass, and what that posted.
        /// </summary>
        public void Settle()
        {
            Ui.Pump();
            LayoutPass();
            Ui.Pump();
        }

        /// <summary>
        /// Waits for background work to post its results: until no async operation is pending and
        /// nothing was posted for half a second (or the timeout), then settles.
        /// </summary>
        public bool Wait(int timeoutMilliseconds = 10000)
        {
            var idle = Ui.WaitIdle(TimeSpan.FromMilliseconds(timeoutMilliseconds), TimeSpan.FromMilliseconds(500));
            Settle();
            return idle;
        }

        /// <summary>
        /// Runs posted work (settling after each) until the condition holds or the timeout.
        /// </summary>
        public bool WaitUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Settle();
            while (!condition() && watch.ElapsedMilliseconds < timeoutMilliseconds)
            {
                if (Ui.RunOne(20))
                {
                    Settle();
                }
            }
            return condition();
        }

        /// <summary>
        /// Measures and lays out the current activity and the dialogs at screen size.
        /// </summary>
        public void LayoutPass()
        {
            var metrics = Resources.DisplayMetrics;
            foreach (var root in Roots)
            {
                var dialog = root != CurrentActivity?.ContentRoot;
                root.Measure(View.MeasureSpec.MakeMeasureSpec(metrics.WidthPixels, MeasureSpecMode.Exactly),
                    View.MeasureSpec.MakeMeasureSpec(metrics.HeightPixels, dialog ? MeasureSpecMode.AtMost : MeasureSpecMode.Exactly));
                root.Layout(0, 0, root.MeasuredWidth, root.MeasuredHeight);
            }
        }

        private IEnumerable<ViewGroup> Roots => new[] { CurrentActivity?.ContentRoot }.Where(r => r != null).Concat(Dialogs.Select(d => d.ContentRoot)).ToList();

        private ViewGroup TopRoot => Dialogs.LastOrDefault()?.ContentRoot ?? CurrentActivity?.ContentRoot ?? throw new InvalidOperationException("No activity is running");
        #endregion

        #region Activities
        /// <summary>
        /// Queues the start of an activity (after the current callback, as on the device).
        /// </summary>
        internal void StartActivity(Context from, Intent intent, int requestCode)
        {
            Post(() => LaunchActivity(from as Activity, intent, requestCode));
        }

        /// <summary>
        /// Pauses the top, creates/starts/resumes the new activity, then stops the old top (or
        /// destroys it if NoHistory) and destroys what the flags clear.
        /// </summary>
        private void LaunchActivity(Activity caller, Intent intent, int requestCode)
        {
            var previous = CurrentActivity;
            var cleared = new List<Activity>();
            if (intent.Flags.HasFlag(ActivityFlags.NewTask) && intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                cleared.AddRange(_activities);
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                var index = _activities.FindLastIndex(a => a.GetType() == intent.ActivityType);
                cleared.AddRange(index < 0 ? new Activity[0] : _activities.Skip(index));
            }
            if (previous != null && previous.IsResumed)
            {
                previous.PerformPause();
            }
            var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
            activity.Intent = intent;
            if (requestCode >= 0)
            {
                activity.ResultTo = caller;
                activity.RequestCode = requestCode;
            }
            _activities.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            if (previous != null && !cleared.Contains(previous))
            {
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || intent.Flags.HasFlag(ActivityFlags.NoHistory))
                {
                    Destroy(previous);
                }
                else if (previous.IsStarted)
                {
                    previous.PerformStop();
                }
            }
            cleared.ForEach(Destroy);
        }

        /// <summary>
        /// Closes a finishing activity: pause, result to its caller, resume the one below, destroy.
        /// </summary>
        internal void FinishActivity(Activity activity)
        {
            if (activity.IsDestroyed)
            {
                return;
            }
            var wasTop = activity == CurrentActivity;
            if (activity.IsResumed)
            {
                activity.PerformPause();
            }
            _activities.Remove(activity);
            if (activity.ResultTo != null && !activity.ResultTo.IsDestroyed)
            {
                activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            var below = CurrentActivity;
            if (wasTop && below != null && !below.IsResumed)
            {
                below.PerformStart();
                below.PerformResume();
            }
            Destroy(activity);
        }

        private void Destroy(Activity activity)
        {
            if (activity.IsResumed)
            {
                activity.PerformPause();
            }
            if (activity.IsStarted)
            {
                activity.PerformStop();
            }
            _activities.Remove(activity);
            foreach (var dialog in Dialogs.Where(d => d.Context == activity).ToList())
            {
                Dialogs.Remove(dialog);
            }
            activity.PerformDestroy();
        }
        #endregion
    }
}
