// Stand-in for Android.App.Dialog (Android host API)
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// A window over the current activity with its own content view.
    /// </summary>
    public class Dialog : Java.Lang.Object
    {
        private bool _created;

        public Dialog(Context context)
        {
            Context = context;
            ContentRoot = new FrameLayout(context);
        }

        /// <summary>
        /// The theme id is ignored and the dialog is the same as with the other constructor,
        /// whereas Android applies the given theme.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public Context Context { get; }

        public Window Window { get; } = new Window();

        public bool IsShowing { get; private set; }

        public event EventHandler CancelEvent;

        internal FrameLayout ContentRoot { get; }

        internal string TitleText { get; private set; }

        internal bool Cancelable { get; private set; } = true;

        public void SetTitle(string title) => TitleText = title;

        public void SetContentView(View view)
        {
            ContentRoot.RemoveAllViews();
            ContentRoot.AddView(view);
        }

        public void SetContentView(int layoutResID)
        {
            ContentRoot.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, ContentRoot, true);
        }

        public View FindViewById(int id) => ContentRoot.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => ContentRoot.FindViewById<T>(id);

        public void SetCancelable(bool flag) => Cancelable = flag;

        /// <summary>
        /// The device has no touches outside a dialog, so this changes nothing.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        /// <summary>
        /// Creates the dialog on first show, then puts it on the screen.
        /// </summary>
        public virtual void Show()
        {
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            if (!IsShowing)
            {
                IsShowing = true;
                Device.Current.Dialogs.Add(this);
                OnStart();
            }
        }

        public virtual void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                Device.Current.Dialogs.Remove(this);
                OnStop();
            }
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }
    }
}
