/*
 * Shows one month as a header stacked above a day grid, both inside a gesture overlay that turns
 * recognized swipes into next or previous month requests. A left swipe and the header's next
 * request raise OnRequestNextMonth; a right swipe and the header's previous request raise
 * OnRequestPreviousMonth. The actual month change is left to whoever handles those events.
 * Assigning CurrentMonth redraws the header and days, with a swipe transition when the month
 * differs from the one shown. ParentVm and the colors are passed down to the two children, the
 * colors on every layout pass.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Gestures;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.CalendarControl;
using Debug = System.Diagnostics.Debug;
using LayoutParams = Android.Widget.LinearLayout.LayoutParams;
using Orientation = Android.Widget.Orientation;

namespace Weltador.Uma.Controls.Calendar.Android
{
	public class CalendarMonthControl : LinearLayout
	{
		private Context _context;
		public EventHandler OnRequestPreviousMonth = null;
		public EventHandler OnRequestNextMonth = null;

		private CalendarMonthHeaderControl _header;
		private CalendarMonthDaysControl _days;
		private LinearLayout llContainer;
		private GestureOverlayView _gestureOverlayView;
		private CalendarVM _parentVm;
		private CalendarMonth _currentMonth;
		private int _layoutWidth;
		private int _layoutHeight;
		private GestureLibrary _gestureLib;

		/// <summary>
		/// These are fractions of the given layout size: the header gets 20% of the height and the
		/// days 80%, both at full width.
		/// </summary>
		private float HeaderWidthFactor { get; set; } = 1;
		private float HeaderHeightFactor { get; set; } = 0.2f;
		private float DaysWidthFactor { get; set; } = 1;
		private float DaysHeightFactor { get; set; } = 0.8f;
		public CalendarMonthControl(Context context, int LayoutWidth, int LayoutHeight) : base(context)
		{
			_context = context;
			_layoutWidth = LayoutWidth;
			_layoutHeight = LayoutHeight;
			Initialize();
		}
		public CalendarVM ParentVm
		{
			get { return _parentVm; }
			set
			{
				_parentVm = value;
				_days.ParentVm = value;
				_header.ParentVm = value;
			}
		}
		public global::Android.Graphics.Color BorderColor { get; set; }
		public global::Android.Graphics.Color SelectionBackgroundColor { get; set; }
		public global::Android.Graphics.Color CurrentWeekBackgroundColor { get; set; }
		public global::Android.Graphics.Color DaysBackgroundColor { get; set; }
		public global::Android.Graphics.Color TodaysIndicatorColor { get; set; }
		public global::Android.Graphics.Color OtherMonthDayTextColor { get; set; }
		public global::Android.Graphics.Color WorkingDayTextColor { get; set; }
		public global::Android.Graphics.Color NonWorkingDayTextColor { get; set; }
		public CalendarMonth CurrentMonth {
			get { return _currentMonth; }
			set
			{
				// Setting a month copies its parent calendar to the header before the display is
				// rebuilt.
				_currentMonth = value;
				_header.ParentCalendar = _currentMonth.ParentCalendar;
				InitializeCurrentMonth();
			}
		}
		/// <summary>
		/// With no month set, both flags handed to the header are false.
		/// </summary>
		public virtual bool CanSelectPrevious
		{
			get { return CurrentMonth != null && !CurrentMonth.IsFirstMonth; }
		}
		public virtual bool CanSelectNext
		{
			get { return CurrentMonth != null && !CurrentMonth.IsLastMonth; }
		}
		public int LayoutWidth
		{ get { return _layoutWidth; }
			set
			{
				_layoutWidth = value;
			}
		}
		public int LayoutHeight
		{ get { return _layoutHeight; }
			set
			{
				_layoutHeight = value;
			}
		}
		public GestureLibrary GestureLib
		{
			get { return _gestureLib; }
			set { _gestureLib = value; }
		}
		public void Refresh()
		{
			_header.UpdateDisplay();
			_days.Refresh();
		}
		public void Refresh(CalendarDay day)
		{
			_days.Refresh(day);
		}
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			// Colors go to the children before the base layout, so they lay out with the current
			// values.
			SetAttributes();
			base.OnLayout(changed, l, t, r, b);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		private void SetAttributes()
		{
			_header.WorkingDayTextColor = WorkingDayTextColor;
			_header.NonWorkingDayTextColor = NonWorkingDayTextColor;

			_days.SelectionBackgroundColor = SelectionBackgroundColor;
			_days.CurrentWeekBackgroundColor = CurrentWeekBackgroundColor;
			_days.DaysBackgroundColor = DaysBackgroundColor;
			_days.TodaysIndicatorColor = TodaysIndicatorColor;
			_days.OtherMonthDayTextColor = OtherMonthDayTextColor;
			_days.WorkingDayTextColor = WorkingDayTextColor;
			_days.NonWorkingDayTextColor = NonWorkingDayTextColor;
			_days.BorderColor = BorderColor;
		}
		public virtual CalendarMonthHeaderControl CreateHeaderControl(Context context, int width, int height)
		{
			return new CalendarMonthHeaderControl(context)
			{
				LayoutParameters = new LayoutParams(width, height)
			};
		}
		public virtual CalendarMonthDaysControl CreateMonthDaysControl(Context context, int width, int height)
		{
			return new CalendarMonthDaysControl(context)
			{
				LayoutParameters = new LayoutParams(width, height)
			};
		}
		private void Initialize()
		{
			Orientation = Orientation.Vertical;

			_gestureOverlayView = new GestureOverlayView(_context);
			_gestureOverlayView.GestureVisible = false;

			_gestureOverlayView.GesturePerformed += GestureOverlayViewOnGesturePerformed;

			llContainer = new LinearLayout(_context)
			{
				LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent),
				Orientation = Orientation.Vertical
			};

			// Sizes are truncated to int; for a 400x500 layout, the header is 400x100 and the days
			// 400x400.
			_header = CreateHeaderControl(_context, (int)(LayoutWidth * HeaderWidthFactor), (int)(LayoutHeight * HeaderHeightFactor));
			// Header navigation reuses the swipe handlers, so taps and swipes raise the same
			// events.
			_header.OnRequestNextMonth += (s, e) => {
				HandleScrollLeft();//Swipe left to go to next month
			};
			_header.OnRequestPreviousMonth += (s, e) => {
				HandleScrollRight();
			};
			_days = CreateMonthDaysControl(_context, (int)(LayoutWidth * DaysWidthFactor), (int)(LayoutHeight * DaysHeightFactor));

			llContainer.AddView(_header);
			llContainer.AddView(_days);
			// Everything sits inside the overlay, so a swipe drawn anywhere over the header or the
			// days is recognized.
			_gestureOverlayView.AddView(llContainer);
			AddView(_gestureOverlayView);
		}

		private void GestureOverlayViewOnGesturePerformed(object sender, GestureOverlayView.GesturePerformedEventArgs e)
		{
			var predictions = _gestureLib.Recognize(e.Gesture);
			// Keeps the highest-scoring prediction whose score is above 1.0; weaker matches are
			// ignored, as are any names other than the two swipes.
			var prediction = predictions.OrderByDescending(p => p.Score).Where(p => p.Score > 1.0).FirstOrDefault();
			if (prediction != null)
			{
				switch(prediction.Name)
				{
					case "swipe_right":
						HandleScrollRight();
						break;
					case "swipe_left":
						HandleScrollLeft();
						break;
					default:
						break;
				}
			}
		}

		private void InitializeCurrentMonth()
		{
			// When nothing is shown yet, or the same month comes again, the month is set up at
			// once without animation.
			if(_days.CurrentMonth == null || _days.CurrentMonth == CurrentMonth)
			{
				SetupMonth();
				return;
			}
			// Otherwise SetupMonth is handed to the swipe transition with 200 as the duration
			// argument; the direction is Left when the shown month is earlier than the new one and
			// Right otherwise.
			this.ActionBehindSwipeTransition(_days.CurrentMonth < CurrentMonth ? SwipeDirection.Left : SwipeDirection.Right, 200L, SetupMonth);
		}
		private void SetupMonth()
		{
			// Weekday names are copied only once, the first time the header lacks them.
			if(!_header.HasWeekdayNames)
			{
				_header.WeekdayNames = CurrentMonth.ParentCalendar.WeekdayNames;
			}
			_header.CanSelectNext = CanSelectNext;
			_header.CanSelectPrevious = CanSelectPrevious;

			_header.MonthTitle = CurrentMonth.LongTitle;
			// The header's display is refreshed last, after both children hold the new month.
			_days.CurrentMonth = CurrentMonth;
			_header.CurrentMonth = CurrentMonth;
			_header.UpdateDisplay();
		}
		private void HandleScrollLeft()
		{
			OnRequestNextMonth?.Invoke(this, EventArgs.Empty);
		}
		private void HandleScrollRight()
		{
			OnRequestPreviousMonth?.Invoke(this, EventArgs.Empty);
		}
	}
}
