/*
 * Renders one calendar day cell with four detail views: a sync bulb, an alert icon, a round status
 * icon and a StateDisplay progress strip. Each layout pass and each DayChanged call runs
 * UpdateStatus, which reads Vm (set by the month days control) and pushes icons, colors, progress
 * and visibility into those views. PositionSubViews then places the views as fractions of the cell
 * size. Without a Vm or a Day, all of them are hidden and the bulb is cleared.
 */
using Android.Content;
using Android.Views;
using Weltador.Uma.Controls.Calendar.Android;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public class TimeTrackerDayControl : CalendarDayControl
    {
        #region ***** Construction & Initialization *****
        public TimeTrackerDayControl(Context context)
            : base(context)
		{
            this._context = context;
		}
        #endregion

        private Context _context;
        private float _stateHeightFactor = .16f;
        private float _stateWidthFactor = .6f;
        private ProportionalCharacterIcon _iconAlert;
        private float _iconHeightFactor = .5f;
        private float _iconWidthFactor = .32f;
        private ProportionalCharacterIcon _iconStatus;
        private StateDisplay _stateDisplay;
        private SyncBulb _syncBulb;

        internal CalendarDayVM Vm { get; set; }


		#region ***** Properties *****
		
		/// <summary>
		/// True when the day is dirty, has notifiable errors or has a pending result sync. Always
		/// false when there is no Vm.
		/// </summary>
		private bool ShouldRedraw
		{
			get
			{
                return Vm == null ? false : Vm.DayVm.Day.IsDirty || Vm.DayVm.Day.HasNotifiableErrors || Vm.DayVm.HasPendingResultSync;
			}
		}

        public DayVM DayVm { get; set; }

        #endregion

        #region ***** Methods *****

		#region ***** Layout *****

		protected override void PerformLayout(bool changed, int l, int t, int r, int b)
		{
            base.PerformLayout(changed, l, t, r, b);

            UpdateStatus();
            PositionSubViews(changed, l, t, r, b);
		}


        private void PositionSubViews(bool changed, int l, int t, int r, int b)
        {
            // Height of StateDisplay is 16% of display height
            int itop = (int)(this.Height * (1.0f - _stateHeightFactor));
            // For a 100 x 120 cell, the state strip spans x 20 to 80 and y 100 to 120: the middle
            // 60 percent of the width and the bottom 16 percent of the height.
            int ileft = (int)((1.0f - _stateWidthFactor) * this.Width / 2);
            int iright = this.Width - ileft;
            int ibottom = this.Height;
            _stateDisplay.Layout(ileft, itop, iright, ibottom);

            // Status icon occupies upper left sector of field
            itop = 0;
            ileft = 0;
            // Both icons are squares whose side is 32 percent of the width, 32 px in a 100 px
            // cell. The status icon spans 0..32 and the alert spans 68..100.
            iright = (int)(this.Width * _iconWidthFactor);
            ibottom = iright;
            _iconStatus.Layout(ileft, itop, iright, ibottom);

            // Alert occupies upper right field
            itop = 0;
            ileft = this.Width - (int)(this.Width * _iconWidthFactor);
            iright = this.Width;
            ibottom = (int)(this.Width * _iconWidthFactor);
            _iconAlert.Layout(ileft, itop, iright, ibottom);

            // Sync bulb occupies entire lower 20%, scaled and centered.
            int bulbLeft = (int)((r - l) * .25);
            int bulbRight = ((r - l) - bulbLeft);
            int bulbTop = (int)(this.Height * .8);
            int bulbBottom = this.Height;
            _syncBulb.Layout(bulbLeft, bulbTop, bulbRight, bulbBottom);
        }

		#endregion

		public override void DayChanged()
		{
            UpdateStatus();
		}

        void UpdateStatus()
        {
            // With no model or no day, the cell hides its status views, clears the sync bulb and
            // returns early.
            if (Vm == null || Day == null)
            {
                _syncBulb.BackgroundColor = Android.Graphics.Color.Transparent;
                _stateDisplay.Visibility = ViewStates.Invisible;
                _iconAlert.Visibility = ViewStates.Invisible;
                _iconStatus.Visibility = ViewStates.Invisible;
                return;
            }

            // This parses as (Vm.DayVm.Day == Day) == false, so the model is resynchronized only
            // when its day is not the cell's current day.
            if (Vm.DayVm.Day == Day == false)
                Vm.Synchronize(Day);

            _iconAlert.Icon = Vm.AlertStatus.Icon;
            _iconAlert.Color = Vm.AlertStatus.Color.AsDroidColor();
            _iconAlert.Visibility = ViewStates.Visible;
            _iconStatus.Icon = Vm.ProgressStatus.Icon;
            _iconStatus.BackgroundColor = Vm.ProgressStatus.Color.AsDroidColor();
            _iconStatus.Visibility = ViewStates.Visible;
            // The state display's properties change while its lock token is held, and the token is
            // released at the end of the using block.
            using (_stateDisplay.SuspendLayout())
            {
                _stateDisplay.StatusPercent = Vm.JobHoursPercentage;
                _stateDisplay.State = Vm.State;
                // A missing substate is treated as Zero, which draws a dark gray inner circle.
                _stateDisplay.SubState = Vm.SubState ?? CalendarDayVM.SubDisplayState.Zero;
                _stateDisplay.Visibility = Vm.ShowDayProgress ? ViewStates.Visible : ViewStates.Invisible;
            }

            // Reset first so a color from an earlier state does not persist once ShouldRedraw is
            // false.
            _syncBulb.BackgroundColor = Android.Graphics.Color.Transparent;
            if (ShouldRedraw)
            {
                // Errors take precedence, then IsDirty, and otherwise the pending result sync. A
                // day that is both dirty and in error shows the error color.
                _syncBulb.BackgroundColor = Vm.DayVm.Day.HasNotifiableErrors ? Weltador.Uma.Controls.CalendarControl.Colors.ErrorColor.AsDroidColor()
                    : Vm.DayVm.Day.IsDirty ? Weltador.Uma.Controls.CalendarControl.Colors.BorderColor.AsDroidColor()
                    : Weltador.Uma.Controls.CalendarControl.Colors.WeltadorWarnOrange.AsDroidColor();
            }
        }

		protected override void InitializeDetails(Context context)
		{
			_syncBulb = new SyncBulb(context);
			AddDetailView(_syncBulb);

			_iconAlert = new ProportionalCharacterIcon(context);
			AddDetailView(_iconAlert);

            _iconStatus = new ProportionalCharacterIcon(context)
            {
                Color = Android.Graphics.Color.White,
                Style = ProportionalCharacterIcon.DisplayStyle.Round
            };
			AddDetailView(_iconStatus);

			_stateDisplay = new StateDisplay(context);
			AddDetailView(_stateDisplay);
		}

        protected override void SetDisplayState()
        {
            base.SetDisplayState();
        }
        #endregion
    }
}
