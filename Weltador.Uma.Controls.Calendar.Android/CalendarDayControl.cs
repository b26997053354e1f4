/*
 * Draws one calendar cell for an optional CalendarDay: a rounded day-number label on top of a
 * detail container and a rounded selection indicator. Assigning Day rebinds the cell, moves the
 * PropertyChanged subscription to the new day, recomputes the display flags and gesture
 * permissions, and then repaints. Later property changes on the bound day repaint through the same
 * HandleDayChange path. Colours are resolved from the colour properties and flags on every
 * repaint, so a colour change shows at the next repaint. Taps, long presses and downward swipes
 * are passed on as requests to the bound day.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Weltador.Uma.Controls.CalendarControl;
using System;
using System.ComponentModel;
using System.Linq;
using static Android.Graphics.Drawables.GradientDrawable;
using Weltador.Uma.UI.Observables;

namespace Weltador.Uma.Controls.Calendar.Android
{
    public class CalendarDayControl : CalendarButton
    {
        Context _context;

        TextView _dayLabel;
        /// <summary>
        /// Background of the day label; its fill and stroke are set in SetDisplayState and its
        /// corner radius in PerformLayout.
        /// </summary>
        GradientDrawable _gdDayLabel;
        View _selectIndicator;
        GradientDrawable _gdSelectIndicator;
        CalendarDayOfMonthDetailControl _detailView;
        CalendarDay _day;

        public float DayMarginProportion { get; } = 0.28f;
        public float SelectorMarginProportion { get; } = 0.22f;

        /// <summary>
        /// Fractions of the cell's content width and height used by PerformLayout: the day label
        /// takes 45% by 50% and the selection indicator 60% by 65%, both centred.
        /// </summary>
        private float DayLabelWidthProp { get; set; } = 0.45f;
        private float DayLabelHeightProp { get; set; } = 0.5f;
        private float SelIndWidthProp { get; set; } = 0.6f;
        private float SelIndHeightProp { get; set; } = 0.65f;
       
        public CalendarDayControl(Context context) : base(context)
        {
            _context = context;
            Initialize(_context);
        }
        public Color BorderColor { get; set; }
        public Color CurrentWeekBackgroundColor { get; set; }
        public Color DaysBackgroundColor { get; set; }
        public Color TodaysIndicatorColor { get; set; }
        public Color OtherMonthDayTextColor { get; set; }
        public Color WorkingDayTextColor { get; set; }
        public Color NonWorkingDayTextColor { get; set; }

        /// <summary>
        /// The selection fill stays transparent unless a day is bound, that day is selected and the
        /// cell isn't disabled; InitializeDay disables the cell whenever Day is null.
        /// </summary>
        Color SelectBackgroundColor
        {
            get
            {
                if(Day == null || !Day.Selected || Disabled)
                {
                    return Color.Transparent;
                }

                return SelectionBackgroundColor;
            }
        }

        /// <summary>
        /// The current-week colour applies only to a working day in the current week; every other
        /// cell, including non-working days of the current week, gets the plain days colour.
        /// </summary>
        Color DayIndicatorBackgroundColor
        {
            get
            {
                if(!IsInCurrentWeek || !IsWorkingDay) {
                    return DaysBackgroundColor;
                }
                return CurrentWeekBackgroundColor;
            }
        }

        /// <summary>
        /// On days other than today the stroke matches the label fill, so the border only shows on
        /// today's cell.
        /// </summary>
        Color DayIndicatorBorderColor
        {
            get
            {
                if (!IsToday) {
                    return DayIndicatorBackgroundColor;
                }
                return TodaysIndicatorColor;
            }
        }

        /// <summary>
        /// Days outside the displayed month always get OtherMonthDayTextColor whatever their
        /// working status; inside it, the working-day flag chooses between the other two colours.
        /// </summary>
        Color DayTextDisplayColor
        {
            get
            {
                if (IsInCurrentMonth) {
                    if (!IsWorkingDay) {
                        return NonWorkingDayTextColor;
                    }
                    return WorkingDayTextColor;
                }
                return OtherMonthDayTextColor;
            }
        }

        public CalendarDay Day
        {
            get { return _day; }

            // Unhooking the previous day before hooking the new one keeps the cell listening to
            // exactly one day, so a reused cell isn't repainted by a day it no longer shows;
            // assigning null detaches and blanks the cell.
            internal set
            {
                if (_day != null)
                {
                    _day.PropertyChanged -= Day_PropertyChanged;
                }

                _day = value;

                if (_day != null)
                {
                    _day.PropertyChanged += Day_PropertyChanged;
                }

                // The flags must be refreshed first, because SetDisplayState, reached through
                // HandleDayChange, reads them to choose the colours.
                InitializeDay();
                HandleDayChange();
            }
        }

        internal int Row { get; set; }
        internal int Column { get; set; }

        internal int Index { get; set; }

        /// <summary>
        /// InitializeDay derives these flags from Day, except IsInCurrentMonth, which the owning
        /// grid assigns separately.
        /// </summary>
        public bool IsToday { get; set; }
        public bool IsInCurrentMonth { get; set; }
        public bool IsInCurrentWeek { get; set; }
        public bool IsWorkingDay { get; set; }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            PerformLayout(changed, l, t, r, b);
        }

        /// <summary>
        /// Both children are centred boxes sized from the proportions. For a 100x80 content area
        /// the label spans x 27..72 and y 20..60 with corner radius min(45, 40) / 2 = 20, giving a
        /// round badge, and the indicator spans x 20..80 and y 14..66 with radius min(60, 52) / 8 =
        /// 6.5.
        /// </summary>
        protected virtual void PerformLayout(bool changed, int l, int t, int r, int b)
        {
            // These are the far left and right edges in which we are performing the layout.
            var leftPos = PaddingLeft;
            var rightPos = (r - l) - PaddingRight;

            // These are the top and bottom edges in which we are performing the layout.
            var topPos = PaddingTop;
            var bottomPos = (b - t) - PaddingBottom;

            int widthChildL = rightPos - leftPos;
            int heightChildL = bottomPos - topPos;

            int leftChildL = leftPos;
            int rightChildL = rightPos;
            int topChildL = topPos;
            int bottomChildL = bottomPos;

            leftChildL = (int)Math.Floor(widthChildL * (1f - DayLabelWidthProp) / 2f);
            rightChildL = (int)Math.Floor(leftChildL + widthChildL * DayLabelWidthProp);
            topChildL = (int)Math.Floor(heightChildL * (1f - DayLabelHeightProp) / 2f);
            bottomChildL = (int)Math.Floor(topChildL + heightChildL * DayLabelHeightProp);
                        

            _dayLabel.Layout(leftChildL, topChildL, rightChildL, bottomChildL);

            float cr = (Math.Min(rightChildL - leftChildL, bottomChildL - topChildL)) / 2f;
            _gdDayLabel.SetCornerRadius(cr);

            leftChildL = (int)Math.Floor(widthChildL * (1f - SelIndWidthProp) / 2f);
            rightChildL = (int)Math.Floor(leftChildL + widthChildL * SelIndWidthProp);
            topChildL = (int)Math.Floor(heightChildL * (1f - SelIndHeightProp) / 2f);
            bottomChildL = (int)Math.Floor(topChildL + heightChildL * SelIndHeightProp);            

            cr = (Math.Min(rightChildL - leftChildL, bottomChildL - topChildL))/8f;
            _gdSelectIndicator.SetCornerRadius(cr);
            _selectIndicator.Layout(leftChildL, topChildL, rightChildL, bottomChildL);

            // The detail container covers the whole content area, underneath the day label.
            _detailView.Layout(0, 0, widthChildL, heightChildL);

        }        

        public void AddDetailView(View view)
        {
            _detailView.AddView(view);
        }

        /// <summary>
        /// Subclass hook, called on every bind and every property change of the bound day before
        /// the colours are reapplied; CalendarMonthDaysControl.Refresh also calls it directly.
        /// </summary>
        public virtual void DayChanged() { }

        void InitializeDay()
        {
            // A cell with no day hides its detail view, shows a blank label and is disabled with
            // all gestures off.
            _detailView.Visibility = (Day == null ? ViewStates.Invisible : ViewStates.Visible);
            _dayLabel.Text = Day == null ? String.Empty : Day.DayOfMonth.ToString();
            _dayLabel.Gravity = GravityFlags.Center;
            
            Disabled = Day == null;
            IsToday = Day != null && Day.IsToday;
            IsWorkingDay = Day != null && !Day.IsRecurrentNonWorkingDay;
            IsInCurrentWeek = Day != null && Day.IsInCurrentWeek;

            // All three gestures follow the day's CanBeSelected, which replaces the CanSwipeDown
            // value set in Initialize.
            CanTap = Day != null && Day.CanBeSelected;
            CanLongPress = CanTap;
            CanSwipeDown = CanTap;
        }       

        private void Day_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HandleDayChange();
        }

        /// <summary>
        /// The subclass hook runs before the colours are reapplied, so state it changes is visible
        /// to an overridden SetDisplayState.
        /// </summary>
        void HandleDayChange() {
            DayChanged();
            SetDisplayState();
        }

        /// <summary>
        /// Children are added in drawing order: indicator at the back, then the detail container,
        /// then the day label on top.
        /// </summary>
        void Initialize(Context context)
        {
            _selectIndicator = new View(_context);
            _gdSelectIndicator = new GradientDrawable();
            _selectIndicator.Background = _gdSelectIndicator;
            AddView(_selectIndicator);

            _detailView = new CalendarDayOfMonthDetailControl(_context);
            AddView(_detailView);

            _dayLabel = new TextView(_context) { TextAlignment = global::Android.Views.TextAlignment.Center };
            _gdDayLabel = new GradientDrawable();
            _dayLabel.Background = _gdDayLabel;
            _dayLabel.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 11);
            _dayLabel.SetPadding(0, 2, 0, 2);
            AddView(_dayLabel);

            CanSwipeDown = true;
            
            // Each gesture maps to one request on the bound day: a tap to single selection, a long
            // press to viewing the day, a downward swipe to multi-selection.
            OnTapped += (s, e) => { HandleTapped(); };
            OnLongPress += (s, e) => { HandleLongPress(); };
            OnSwipedDown += (s, e) => { HandleSwipeDown(); };

            // Runs from the base constructor, so an override executes before the subclass
            // constructor body.
            InitializeDetails(context);
        }

        protected virtual void InitializeDetails(Context context) { }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);            
        }

        /// <summary>
        /// Applies every colour rule at once; the 1-pixel stroke uses the border rule, which blends
        /// into the fill except on today's cell.
        /// </summary>
        protected virtual void SetDisplayState()
        {
            _gdSelectIndicator.SetColor(SelectBackgroundColor);
            _dayLabel.SetTextColor(DayTextDisplayColor);
            _gdDayLabel.SetColor(DayIndicatorBackgroundColor);
            _gdDayLabel.SetStroke(1, DayIndicatorBorderColor);
        }

        private void HandleLongPress()
        {
            Day.RequestViewSelectedDay();
        }

        private void HandleTapped()
        {
            Day.RequestSingleSelectDay();
        }

        private void HandleSwipeDown()
        {
            Day.RequestMultiSelectDay();
        }

      
    }
}
