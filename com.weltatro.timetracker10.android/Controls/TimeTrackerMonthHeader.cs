/*
 * Month header that adds a SyncIcon in its top-left corner. On each UpdateDisplay it copies the
 * parent calendar model's sync color, state, message, header and link flag into the icon. Tapping
 * the popup link asks that model for the sync screen.
 */
using Android.Content;
using Android.Views;
using Weltador.Uma.Controls.Calendar.Android;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public class TimeTrackerMonthHeader : CalendarMonthHeaderControl
    {
        #region ***** Construction and Initialization
        public TimeTrackerMonthHeader(Context context)
            : base(context)
        {
            _context = context;
            Initialize();
        }
        #endregion

        #region ***** Members *****
        private Context _context;
        private SyncIcon _syncIcon;
        #endregion

		#region ***** Methods *****

        public override void UpdateDisplay()
        {
            base.UpdateDisplay();
            
            // ParentVm must be a TimeTrackerCalendarVM, or the cast fails.
            _syncIcon.SyncStateColor = ((TimeTrackerCalendarVM)ParentVm).SyncStateColor.AsDroidColor();
            _syncIcon.SyncState = ((TimeTrackerCalendarVM)ParentVm).SyncState;
            _syncIcon.SyncMessage = ((TimeTrackerCalendarVM)ParentVm).SyncMessage;
            _syncIcon.SyncMessageHeader = ((TimeTrackerCalendarVM)ParentVm).SyncMessageHeader;
            _syncIcon.IsSyncMonitorLinkEnabled = ((TimeTrackerCalendarVM)ParentVm).IsSyncMonitorLinkEnabled;
        }

 		#region ***** Layout ***** 
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // The icon is a square one fourteenth of the header width: 1080 / 14 = 77.14,
            // truncated to 77 px.
            int iconSize = (int)((r - l) * (1 / 14f)); 
			_syncIcon.Layout(0, 0, iconSize, iconSize);
        }
 		#endregion

        #region ***** Initialization *****
        /// <summary>
        /// Called once from the constructor, so _syncIcon exists before UpdateDisplay or OnLayout
        /// uses it.
        /// </summary>
        public void Initialize()
        {
            _syncIcon = new SyncIcon(_context);
            this.AddView(_syncIcon);

            _syncIcon.OnRequestSyncScreen += (s, e) =>
                {
                    ((TimeTrackerCalendarVM)ParentVm).RequestSyncScreen();
                };
        }
        #endregion

		#endregion
    }
}
