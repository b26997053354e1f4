/*
 * Sync icon variant with no inset and no popup link: Margin is zero, and IsSyncMonitorLinkEnabled
 * always reads false.
 */
using Android.Content;
using Android.Views;
using Weltador.Uma.Controls.Calendar.Android;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public class ResultSyncIcon : SyncIcon
    {
        #region ***** Construction and Initialization
        public ResultSyncIcon(Context context)
            : base(context)
        {
            _context = context;
        }
        #endregion

        const int _fontSize = 8;
        private Context _context;

        protected override int Margin { get { return 0; } }

        public override bool IsSyncMonitorLinkEnabled { get { return false; } }

        /// <summary>
        /// The base constructor calls this method, so in this variant no child icon is created and
        /// no click handler is attached.
        /// </summary>
        protected override void Initialize()
        {

        }
    }
}
