/*
 * Hosts a white '!' character icon, inset by Margin on every side, tinted with the sync color and
 * hidden while the sync state is Unknown. Setting SyncState or SyncStateColor changes the child on
 * the UI thread, which requires the context to be an Activity. A tap opens a new PopupDialog
 * filled from the current message, header, color, link flag and request handler.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Views;
using Weltador.Uma.Controls;
using Weltador.Uma.Controls.Calendar.Android;
using System;
using TimeTracker.Core;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Controls
{
    public class SyncIcon : ViewGroup
    {
        #region ***** Construction and Initialization
        public SyncIcon(Context context)
            : base(context)
        {
            _context = context;
            Initialize();
        }
        #endregion

        int _fontSize = 14;
        private Context _context;
        public EventHandler OnRequestSyncScreen;
        protected ProportionalCharacterIcon _icon;
        SynchronizationState _syncState;
        /// <summary>
        /// Virtual so a subclass can fix its value. It only feeds the popup's link visibility.
        /// </summary>
        public virtual bool IsSyncMonitorLinkEnabled { get; set; } = true;

        protected virtual int Margin => 6;

        #region ***** Properties *****
        public SynchronizationState SyncState
        {
            get
            {
                return _syncState;
            }
            set
            {
                // Only a changed value is applied, so repeated equal assignments post no work to
                // the UI thread.
                if (_syncState != value)
                {
                    _syncState = value;

                    ((Android.App.Activity)_context).RunOnUiThread(() =>
                        {
                            _icon.Visibility = value == SynchronizationState.Unknown ? ViewStates.Invisible : ViewStates.Visible;
                        });
                }
            }
        }

        public Android.Graphics.Color SyncStateColor
        {
            get
            {
                // Reads the child directly. A value set from a background thread may not show here
                // until the posted update has run.
                return _icon.BackgroundColor;
            }
            set
            {
                ((Android.App.Activity)_context).RunOnUiThread(() =>
                    {
                        _icon.BackgroundColor = value;
                    });
            }
        }

        /// <summary>
        /// Only stored here; it is read when the popup is opened.
        /// </summary>
        public string SyncMessage { get; set; }

		public string SyncMessageHeader { get; set; }

        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                _icon.FontSize = _fontSize;
            }
        }
        #endregion

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // For example, a 77 px square with Margin 6 places the child from (6, 6) to (71, 71).
            _icon.Layout(Margin, Margin, Width - Margin, Height - Margin);
        }

        protected virtual void Initialize()
        {
            // Runs during the base constructor call but after field initializers, so FontSize
            // already returns 14 here. The icon starts invisible until a state other than Unknown
            // is set.
            _icon = new ProportionalCharacterIcon(_context)
            {
                Icon = '!',
                FontSize = FontSize,
                Visibility = ViewStates.Invisible,
                Color = Android.Graphics.Color.White,
            };
            this.AddView(_icon);

            this.Click += SyncIcon_Click;
        }

        private void SyncIcon_Click(object sender, EventArgs e)
        {
            var dialog = new PopupDialog(_context);
            dialog.SyncMessageHeader = SyncMessageHeader;
            dialog.SyncMessage = SyncMessage;
            dialog.SyncStateColor = SyncStateColor;
            dialog.IsSyncMonitorLinkEnabled = IsSyncMonitorLinkEnabled;
            // Copies the current delegate, so handlers added to OnRequestSyncScreen after this
            // dialog opens do not reach it.
            dialog.OnRequestSyncScreen = OnRequestSyncScreen;
            dialog.Show();
        }
    }
}
