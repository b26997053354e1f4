// Stand-in for Android.App.AlertDialog.Builder (Android host API)
using System;
using Android.Content;

namespace Android.App
{
    public partial class AlertDialog
    {
        /// <summary>
        /// Collects what the alert dialog shows, then creates it.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title) => Set(() => _dialog.SetTitle(title));

            public Builder SetMessage(string message) => Set(() => _dialog.SetMessage(message));

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Set(() => _dialog.SetButton(-1, text, handler));

            /// <summary>
            /// Gives the same dialog on every call, unlike Android, which creates a new one each
            /// time.
            /// </summary>
            public AlertDialog Create() => _dialog;

            private Builder Set(Action set)
            {
                set();
                return this;
            }
        }
    }
}
