/*
 * Builds a day's header view: a sync icon stacked above a panel that holds a centered title and a
 * subtitle, with all widths taken from the screen width. Assigning VM fills the title from the
 * day, copies the sync state into the icon through Refresh, and subscribes to the view model's
 * refresh request so later changes repeat that copy. Tapping the icon opens a popup whose link
 * asks VM.Parent for the sync screen.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    internal class DayHeader : LinearLayout
    {
        #region ***** Construction and Initialization
        public DayHeader(Context context)
            : base(context)
        {
            _context = context;
            Initialize();
        }
        #endregion

        #region ***** Members *****
        private Context _context;
        private LinearLayout _contentPanel;
        private LinearLayout.LayoutParams _contentPanelMargin;
        private TextView _header;
        private TextView _subHeader;
        private SyncIcon _syncIcon;
		/// <summary>
		/// Read once in Initialize. Child widths are computed from ScreenWidth at that time, so
		/// setting ScreenWidth later does not resize views that already exist.
		/// </summary>
		public DisplayMetrics _metrics;
        private DayVM _vm;
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        #endregion

        #region ***** Methods *****

        #region ***** Properties AKA Accessor Methods *****

        public DayVM VM
        {
            get
            {
                return _vm;
            }
            set
            {
                // Detaches from the previous view model first, so it no longer triggers Refresh on
                // this header once replaced. Assigning null only detaches and leaves the texts as
                // they were.
                if (VM != null)
                    VM.OnRequestRefresh -= VM_OnRequestRefresh;

                _vm = value;

                if (VM != null)
                {
                    // The title comes from the day only here, when the model is assigned. Later
                    // refresh requests do not update it.
                    _header.Text = VM.Day.LongTitle;
                    Refresh();
                    VM.OnRequestRefresh += VM_OnRequestRefresh;
                }
            }
        }

        void VM_OnRequestRefresh(object sender, EventArgs e)
        {
            Refresh();
        }

        public string SubheaderText
        {
            get { return _subHeader.Text; }
            set { _subHeader.Text = value; }
        }

        public string HeaderText
        {
            get { return _header.Text; }
            set { _header.Text = value; }
        }

        /// <summary>
        /// Copies the view model's sync state onto the icon. It dereferences VM without a check, so
        /// it must only run after a non-null VM is assigned.
        /// </summary>
        public void Refresh()
        {
            _syncIcon.SyncStateColor = VM.SyncStateColor.AsDroidColor();
            _syncIcon.SyncState = VM.SyncState;
            _syncIcon.SyncMessage = VM.SyncMessage;
            _syncIcon.SyncMessageHeader = VM.SyncMessageHeader;
            _syncIcon.IsSyncMonitorLinkEnabled = VM.IsSyncMonitorLinkEnabled;
        }

        #endregion

        #region ***** Initialization *****
        private void Initialize()
        {
			_metrics = this.Resources.DisplayMetrics;
			ScreenWidth = _metrics.WidthPixels;
			ScreenHeight = _metrics.HeightPixels;
			
			// Vertical orientation stacks children in the order they are added, so the sync icon
			// sits above the text panel.
			Orientation = Android.Widget.Orientation.Vertical;

			// For example, a ScreenWidth of 1080 gives a content panel 1080 px wide whose height
			// follows its text.
			_contentPanelMargin = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent);

            #region ***** Margine between _contentPanel & Bottom of Calendar *****
            // A ten pixel bottom margin, in raw pixels rather than density-scaled units, separates
            // the panel from whatever follows it.
            _contentPanelMargin.SetMargins(0, 0, 0, 10);
            #endregion
                
                
			_contentPanel = new LinearLayout(_context)
						{
                            Orientation = Android.Widget.Orientation.Vertical
						};

			// LayoutWidth of 'Header Text' (Month and Year Label) is 'ScreenWidth'
            _header = new TextView(_context)
                      {
						Gravity = GravityFlags.Center,
						LayoutParameters = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent)
                      };
			_header.SetTextSize(ComplexUnitType.Sp, 20);
            _header.SetTextColor(Color.Black);
			_contentPanel.AddView(_header);

			// LayoutWidth of 'SubHeader Text' (summary of total hrs/total distances of the selected month) is 'ScreenWidth'
            _subHeader = new TextView(_context)
                         {
						Gravity = GravityFlags.Center,
						LayoutParameters = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent)
                         };
			_subHeader.SetTextSize(ComplexUnitType.Sp, 15);
            _subHeader.SetTextColor(Weltador.Uma.Controls.CalendarControl.Colors.WeltadorLightPurple.AsDroidColor());
			_contentPanel.AddView(_subHeader);

			// sync icon
			_syncIcon = new SyncIcon(_context);
			// The icon is a square one fourteenth of the screen width: 1080 / 14 = 77.14,
			// truncated to 77 px.
			int lblIconWid = (int)(ScreenWidth / 14f);		
			_syncIcon.LayoutParameters = new LinearLayout.LayoutParams(lblIconWid, lblIconWid);
			this.AddView(_syncIcon);

			// VM is read when the event fires, so it must be assigned by then. The request goes to
			// the view model's parent, not to this header.
			_syncIcon.OnRequestSyncScreen += (s, e) =>
				{
					VM.Parent.RequestSyncScreen();
				};

            // The content panel is added last, so it comes after the icon.
            AddView(_contentPanel, _contentPanelMargin);
        }
        #endregion

        #endregion
    }
}
