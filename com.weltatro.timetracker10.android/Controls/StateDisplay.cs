/*
 * Draws a day's status as a filled circle colored by State, a smaller inner circle colored by
 * SubState, and a horizontal bar to the right of the circles filled to StatusPercent. Each
 * property setter stores a changed value and calls RequestRedraw, which invalidates the view so
 * OnDraw repaints from the current values. SuspendLayout hands out a token from the activity lock.
 * Changes made while that token is held also set _requiresDraw, which the lock's release callback
 * clears.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Weltador.Uma.Controls.Calendar;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using System;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public class StateDisplay : View
    {
        public StateDisplay(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        private Context _context;

        #region ***** Members *****

        bool _requiresDraw = false;
        /// <summary>
        /// Radius of the inner circle as a fraction of the outer radius. The bar's left edge is
        /// also derived from it.
        /// </summary>
        float _substateRadiusFactor = 0.7f;
        private readonly ActivityLock _activityLock = new ActivityLock();

        #endregion

        private Android.Graphics.Color _progressColor = Colors.WeltadorLightBlue.AsDroidColor();
		private DayVM.DisplayState _state = DayVM.DisplayState.Progress;
		private CalendarDayVM.SubDisplayState _subState = CalendarDayVM.SubDisplayState.NonZero;
        private int _statusPercent;

        #region ***** Methods *****

        public IDisposable SuspendLayout()
		{
			return this._activityLock.GetLockToken();
		}

        #region ***** Properties AKA Accessor Methods *****
        public Android.Graphics.Color ProgressColor
        {
            get { return _progressColor; }
            set
            {
                if (_progressColor != value)
                {
                    _progressColor = value;
                    RequestRedraw();
                }
            }
        }

        /// <summary>
        /// Maps State to the indicator colors. Empty and any value not listed fall back to gray.
        /// </summary>
        private Android.Graphics.Color StateColor
        {
            get 
            { 
                switch (this.State)
				{
					case DayVM.DisplayState.Over: return Colors.IndicatorRed.AsDroidColor();
					case DayVM.DisplayState.Under: return Colors.IndicatorOrange.AsDroidColor();
					case DayVM.DisplayState.Progress: return Colors.IndicatorGreen.AsDroidColor();
					case DayVM.DisplayState.Empty: default: return Colors.IndicatorGray.AsDroidColor();
                }
            }
        }

        private Android.Graphics.Color SubstateColor
        {
            get 
            {
                switch (this.SubState)
				{
					case CalendarDayVM.SubDisplayState.Zero: return Colors.DarkGray.AsDroidColor();
					// Any substate other than Zero reuses the state color, so the inner circle
					// blends into the outer one. Only Zero shows a dark gray core.
					default: return StateColor;
				}
            }
        }

        public int StatusPercent
        {
            get { return _statusPercent; }
            set
            {
                // The value is clamped to 0..100 before comparing, so -5 stores 0 and 150 stores
                // 100. An out-of-range value that clamps to the current value causes no redraw.
                int newValue = value < 0 ? 0 : value > 100 ? 100 : value;
                if (newValue != _statusPercent)
                {
                    _statusPercent = newValue;
                    RequestRedraw();
                }
            }
        }

		public DayVM.DisplayState State
		{
			get { return _state; }
			set
			{
				if (_state != value)
				{
					_state = value;
					RequestRedraw();
				}
			}
		}

		public CalendarDayVM.SubDisplayState SubState
		{
			get { return _subState; }
			set
			{
				if (_subState != value)
				{
					_subState = value;
					RequestRedraw();
				}
			}
		}
        #endregion

		protected override void OnDraw(Canvas canvas)
		{
            base.OnDraw(canvas);

			// Draw status color
			int distance = this.Height / 2;
			// The circle is centered at half the height on both axes, so it touches the left, top
			// and bottom edges. A height of 40 gives radius 20 at (20, 20).
			int centerX = distance;
			int centerY = distance;

			var sPaint = new Paint() { Color = StateColor };
			canvas.DrawCircle(centerX, centerY, distance, sPaint);


            // Draw substate color - smaller circle 
            distance = (int)(distance * _substateRadiusFactor);

            var subPaint = new Paint() { Color = SubstateColor };
            canvas.DrawCircle(centerX, centerY, distance, subPaint);

            // Progress bar right of the circle, from 25% to 75% of height.
            // Dark gray background, overlaid with the progress color up to the status percent.
            int offset = 5 * distance;
            // The bar starts at five inner radii. For height 40 the inner radius is 14, so the
            // offset is 70 and the bar spans y 10 to 30.
            int top = Height / 4;
            int barRight = Width;
            int bottom = Height * 3 / 4;
            var gPaint = new Paint() { Color = Colors.DarkGray.AsDroidColor() };
            canvas.DrawRect(offset, top, barRight, bottom, gPaint);

            // The fill scales the space to the right of offset: a width of 200 at 50 percent gives
            // 70 + 65 = 135. Math.Max keeps the fill from reaching left of offset when Width is
            // smaller than offset.
            barRight = offset + (int)Math.Max((Width - offset) * ((float)StatusPercent / 100), 0);
            var progPaint = new Paint() { Color = ProgressColor };
            canvas.DrawRect(offset, top, barRight, bottom, progPaint);
        }

        /// <summary>
        /// Delegate display refresh
        /// </summary>
        private void RequestRedraw()
        {
			// Invalidate runs whether or not the lock is held. The flag only records that a change
			// arrived while the lock was held.
			this.Invalidate();
            if (_activityLock.IsLocked)
                _requiresDraw = true;
        }

        private void HandleLockRelease()
        {
            if (_requiresDraw)
                _requiresDraw = false;
        }
        #endregion

        #region ***** Private Methods *****

        private void Initialize()
        {
            // Runs from the constructor, so the lock's release callback is wired before any token
            // is handed out.
            _activityLock.OnRelease = () => HandleLockRelease();
        }
        #endregion
    }
}
