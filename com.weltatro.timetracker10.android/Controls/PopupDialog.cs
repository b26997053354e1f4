/*
 * Shows a sync status popup near the top of the screen: a colored header bar with a title, over a
 * white body with a message and an optional link. InitializeUI runs from the constructor and
 * builds every view, so the property setters, which write straight into those views, work as soon
 * as the dialog exists. The caller assigns the header color, title, message and link visibility
 * after construction. Tapping the link raises OnRequestSyncScreen and closes the dialog; tapping
 * outside or pressing back only closes it.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using System;
using TimeTracker.Localisation;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    class PopupDialog : Dialog
    {
        #region ***** Construction & Initialization *****

        public PopupDialog(Context context) : base(context)
        {
            _context = context;
            InitializeUI();
        }

        #endregion

        #region ***** Members *****

        private Context _context;
        private LinearLayout _llContainer;
        private LinearLayout _llHeader;
        private LinearLayout _llBody;
        private TextView _tvTitle;
        private TextView _tvMessage;
        private TextView _tvSyncMonitorLink;
        private GradientDrawable _gdContainer;
        private GradientDrawable _gdHeader;
        private GradientDrawable _gdBody;
        /// <summary>
        /// This is a public delegate field, not an event, so assigning it replaces any handler. The
        /// click raises it only if it is non-null.
        /// </summary>
        public EventHandler OnRequestSyncScreen;
        private Android.Graphics.Color _syncStateColor;
        private bool _isSyncMonitorLinkEnabled;
        #endregion

        #region ***** Properies *****

        public Android.Graphics.Color SyncStateColor
        {
            get
            {
                return _syncStateColor;
            }

            set
            {
                _syncStateColor = value;
                // Recolors the header drawable that was already built, since InitializeUI ran with
                // the default color.
                _gdHeader.SetColor(_syncStateColor);
            }
        }

        private string _syncMessage
        {
            get; set;
        }

        public string SyncMessage
        {
            get
            {
                return _syncMessage;
            }

            set
            {
                _syncMessage = value;
                _tvMessage.Text = _syncMessage;
            }
        }

        private string _syncMessageHeader
        {
            get;set;
        }

        public string SyncMessageHeader
        {
            get
            {
                return _syncMessageHeader;
            }
            set
            {
                _syncMessageHeader = value;
                _tvTitle.Text = _syncMessageHeader;
            }
        }

        public bool IsSyncMonitorLinkEnabled
        {
            get
            {
                return _isSyncMonitorLinkEnabled;
            }
            set
            {
                _isSyncMonitorLinkEnabled = value;
                // Invisible keeps the link's space in the body, so hiding the link does not shift
                // the message.
                _tvSyncMonitorLink.Visibility = _isSyncMonitorLinkEnabled ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        #endregion

        #region ***** Layout *****

        public void InitializeUI()
        {
            // Sizes come from the screen. On 1080 x 1920 the card is 907 px wide, 422 px tall and
            // placed 96 px below the top.
            int width = (int)(_context.Resources.DisplayMetrics.WidthPixels * 0.84);
            int height = (int)(_context.Resources.DisplayMetrics.HeightPixels * 0.22);
            int top = (int)(_context.Resources.DisplayMetrics.HeightPixels * 0.05);
            Window.SetGravity(GravityFlags.Top);
            // A transparent window background lets only the rounded drawables show, so the card's
            // corners stay visible.
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            var lp = Window.Attributes;
            // With top gravity, Y moves the window down from the top edge.
            lp.Y = top;
            Window.Attributes = lp;

            float pixel = 6f;

            _gdContainer = new GradientDrawable();

            _gdHeader = new GradientDrawable();
            _gdHeader.SetColor(_syncStateColor);
            // Radii are four x/y pairs for the top-left, top-right, bottom-right and bottom-left
            // corners. The header rounds only its top corners and the body only its bottom ones,
            // so together they form one rounded card.
            _gdHeader.SetCornerRadii(new float[] {   pixel, pixel, 
                                                     pixel, pixel, 
                                                     0, 0,   
                                                     0, 0  });

            _gdBody = new GradientDrawable();
            _gdBody.SetColor(Android.Graphics.Color.White);
            _gdBody.SetCornerRadii(new float[] {  0,     0, 
                                                  0,     0,
                                                  pixel, pixel, 
                                                  pixel, pixel });


            _llContainer = new LinearLayout(_context);
            _llContainer.LayoutParameters = new ViewGroup.LayoutParams(width, height);
            _llContainer.Orientation = Android.Widget.Orientation.Vertical;
            _llContainer.Background = _gdContainer;

            _llHeader = new LinearLayout(_context);
            // The header takes a quarter of the card height and the body the other three quarters.
            // In integer math, 422 / 4 = 105 and 422 * 3 / 4 = 316.
            _llHeader.LayoutParameters = new ViewGroup.LayoutParams(width, height / 4);
            _llHeader.Orientation = Android.Widget.Orientation.Vertical;
            _llHeader.Background = _gdHeader;
            _llHeader.SetPadding(0, 4, 0, 0);

            _llBody = new LinearLayout(_context);
            _llBody.LayoutParameters = new ViewGroup.LayoutParams(width, height * 3 / 4);
            _llBody.Orientation = Android.Widget.Orientation.Vertical;
            _llBody.Background = _gdBody;
            _llBody.SetPadding(10, 4, 10, 4);

            _tvTitle = new TextView(_context);
            _tvTitle.Text = _syncMessageHeader;
            _tvTitle.SetTextColor(Android.Graphics.Color.White);
            _tvTitle.Gravity = GravityFlags.Center;
            _tvTitle.SetTextSize(ComplexUnitType.Sp, 16f);

            _tvTitle.SetTypeface(null, TypefaceStyle.Bold);

            _tvMessage = new TextView(_context);
            _tvMessage.Text = _syncMessage;
            // The message takes about 67.5 percent of the body: 422 * 3 / 4f = 316.5, times 2.7 /
            // 4 = 213.6, truncated to 213 px. The remaining height is left for the link.
            _tvMessage.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, 
                (int)(height * 3 / 4f * 2.7 / 4));
            _tvMessage.SetTextColor(Android.Graphics.Color.Black);
            _tvMessage.SetTextSize(ComplexUnitType.Sp, 12f);

            _tvSyncMonitorLink = new TextView(_context);
            _tvSyncMonitorLink.Text = Resources.OpenSyncEditorLink;
            _tvSyncMonitorLink.Gravity = GravityFlags.Center;
            _tvSyncMonitorLink.SetTextColor(Weltador.Uma.Controls.CalendarControl.Colors.BorderColor.AsDroidColor());
            _tvSyncMonitorLink.SetTextSize(ComplexUnitType.Sp, 14f);
            _tvSyncMonitorLink.Visibility = _isSyncMonitorLinkEnabled ? ViewStates.Visible : ViewStates.Invisible;
            _tvSyncMonitorLink.Click += SyncMonitorLink_Click;

            _llHeader.AddView(_tvTitle);
            _llBody.AddView(_tvMessage);
            _llBody.AddView(_tvSyncMonitorLink);
            _llContainer.AddView(_llHeader);
            _llContainer.AddView(_llBody);

            SetContentView(_llContainer);
            // Tapping outside the dialog or pressing back closes it without raising
            // OnRequestSyncScreen.
            SetCanceledOnTouchOutside(true);
            SetCancelable(true);
        }

        #endregion

        #region ***** Event Handlers *****
        private void SyncMonitorLink_Click(object sender, EventArgs e)
        {
            // Raises the request before dismissing. With no handler assigned, the tap only closes
            // the popup.
            OnRequestSyncScreen?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
        #endregion
    }
}
