/*
 * Hosts one month control inside a frame layout and connects it to a calendar view model. The
 * month control's previous and next requests become SelectPreviousMonth and SelectNextMonth calls
 * on the view model. The view model's OnSelectedMonthChanged pushes the new month back into the
 * month control, and its OnDayActionRequest runs the bound Command. Once a view model exists, the
 * colors set on this control are copied into the month control on each layout pass. The month
 * control is built in the constructor, so it exists before any view model is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Android.Content;
using Android.Gestures;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Weltador.Uma.Controls.CalendarControl;
using Color = Android.Graphics.Color;
using LayoutParams = Android.Widget.LinearLayout.LayoutParams;
using Debug = System.Diagnostics.Debug;

namespace Weltador.Uma.Controls.Calendar.Android
{
	public class Calendar : global::Android.Widget.FrameLayout, ICalendar
	{
		#region Calendar Cell Enum
		public enum VerticalAlignment
		{
			Left,
			Right,
			Center
		}
		#endregion

		#region Fields
		private Context _context;
		private CalendarVM _vm;
		private CalendarMonthControl _month;
		private int _layoutWidth;
		private int _layoutHeight;
		#endregion

		#region Colors
		public Color BorderColor { get; set; } = Colors.BorderColor.AsDroidColor();
		public Color SelectionBackgroundColor { get; set; } = Colors.SelectionBackgroundColor.AsDroidColor();
		public Color CurrentWeekBackgroundColor { get; set; } = Colors.CurrentWeekBackgroundColor.AsDroidColor();
		public Color DaysBackgroundColor { get; set; } = Colors.DaysBackgroundColor.AsDroidColor();
		public Color TodaysIndicatorColor { get; set; } = Colors.TodaysIndicatorColor.AsDroidColor();
		public Color OtherMonthDayTextColor { get; set; } = Colors.OtherMonthDayTextColor.AsDroidColor();
		public Color WorkingDayTextColor { get; set; } = Colors.WorkingDayTextColor.AsDroidColor();
		public Color NonWorkingDayTextColor { get; set; } = Colors.NonWorkingDayTextColor.AsDroidColor();
		#endregion

		/// <summary>
		/// Width and height are stored before Initialize runs, so the month control is created with
		/// that size.
		/// </summary>
		public Calendar(Context context, int LayoutWidth, int LayoutHeight)
			: base(context)
		{
			_context = context;
			_layoutWidth = LayoutWidth;
			_layoutHeight = LayoutHeight;

			Initialize();
		}

		public event EventHandler Disposed;

		#region Public Properties
		/// <summary>
		/// Setting a definition always wraps it in a new view model, which replaces and unhooks the
		/// previous one; reading gives null while no view model is set.
		/// </summary>
		protected CalendarDefinition CalendarDefinition
		{
			get { return VM?.Calendar; }
			set { VM = new CalendarVM(value); }
		}
		protected CalendarVM VM
		{
			get { return _vm; }
			set
			{
				// If VM value is already set, unset its requisite event handlers
				if (_vm != null)
				{
					_vm.OnSelectedMonthChanged -= HandleSelectedMonthChanged;
					_vm.OnDayActionRequest -= HandleDayActionRequest;
				}

				_vm = value;
				// This is passed on even when null, so the month control and its children drop the
				// old view model too.
				_month.ParentVm = value;
				// If VM value is being set (not nulled), set its requisite event handlers
				if (_vm != null)
				{
					_vm.OnSelectedMonthChanged += HandleSelectedMonthChanged;
					_vm.OnDayActionRequest += HandleDayActionRequest;
				}
			}
		}
		public ICommand Command { get; set; }
		public CalendarMonth SelectedMonth => VM?.Calendar.SelectedMonth;
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}
		public CalendarDay SelectedDay => VM?.Calendar.SelectedDay;
		public IEnumerable<CalendarDay> SelectedDays => VM?.Calendar.SelectedDays;
		public System.ComponentModel.ISite Site { get; set; }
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
			get { return _month.GestureLib; }
			set { _month.GestureLib = value; }
		}

		#endregion Public Properties

		#region Public Methods
		public void SelectDay(DateTime? date)
		{
			VM?.SelectDay(date);
		}
		public void SelectDays(IEnumerable<DateTime> days)
		{
			VM?.SelectDays(days);
		}
		public void SelectMonth(DateTime month)
		{
			VM?.SelectMonth(month);
		}
		public void Refresh()
		{
			_month.Refresh();
		}
		public virtual CalendarMonthControl CreateMonthControl(Context context, int width, int height)
		{
			return new CalendarMonthControl(context, width, height)
			{
				LayoutWidth = width,
				LayoutHeight = height,
				LayoutParameters = new LayoutParams(width, height)
			};
		} 
		#endregion

		/// <summary>
		/// Returning true while disabled claims every touch for this view, so the month control,
		/// its swipe overlay and its header never see it.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			if (!Enabled)
				return true;
			return base.OnInterceptTouchEvent(ev);
		}
		protected override void Dispose(bool disposing)
		{
			// Subscribers are raised after the base dispose and then cleared, so they are raised
			// only once; setting VM to null unhooks both view model handlers.
			base.Dispose(disposing);
			Disposed?.Invoke(this, EventArgs.Empty);
			Disposed = null;
			VM = null;
		}

		#region Private Methods
		private void Initialize()
		{
			// This guard keeps a second call from adding another month control.
			if (_month != null)
				return;
			_month = CreateMonthControl(_context, _layoutWidth, _layoutHeight);
			AddView(_month);
			// A swipe or header tap without a view model (before one is set, or after dispose) does
			// nothing.
			_month.OnRequestPreviousMonth += (s, e) => { VM?.SelectPreviousMonth(); };
			_month.OnRequestNextMonth += (s, e) => { VM?.SelectNextMonth(); };
			PerformInitialization();
		}
		/// <summary>
		/// A hook for subclasses; it runs last in Initialize, after the month control has been
		/// added and wired.
		/// </summary>
		protected virtual void PerformInitialization()
		{
		}
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
			// This runs after the base layout has already laid out the month control, so newly
			// copied colors reach its header and days only on the month control's next layout.
			SetAttributes();
		}
		private void SetAttributes()
		{
			if (VM == null)
				return;

			_month.SelectionBackgroundColor = SelectionBackgroundColor;
			_month.CurrentWeekBackgroundColor = CurrentWeekBackgroundColor;
			_month.DaysBackgroundColor = DaysBackgroundColor;
			_month.TodaysIndicatorColor = TodaysIndicatorColor;
			_month.OtherMonthDayTextColor = OtherMonthDayTextColor;
			_month.WorkingDayTextColor = WorkingDayTextColor;
			_month.NonWorkingDayTextColor = NonWorkingDayTextColor;
			_month.BorderColor = BorderColor;
		}
		#endregion Private Methods
		private void HandleSelectedMonthChanged(object sender, MonthEventArgs args)
		{
			_month.CurrentMonth = args.Month;
		}
		private void HandleDayActionRequest(object sender, DayEventArgs args)
		{
			if (Command != null)
			{
				// The tapped day is the command parameter for both CanExecute and Execute; with no
				// Command, the request is ignored.
				if (Command.CanExecute(args.Day))
				{
					Command.Execute(args.Day);
				}
			}
		}
	}
}
