/*
 * Lays out a fixed 6-row by 7-column month grid of day cells, with a thin separator line above
 * each row, and binds the cells to a CalendarMonth. The constructor creates the 6 separators and
 * 42 cells once, and they are reused for every month. Assigning CurrentMonth first clears
 * IsVisibleInUi on every day of ParentVm.Calendar, then fills the cells in order with
 * previous-month, current-month and next-month days, marking each bound day visible. Each layout
 * pass rebinds the current month, which also pushes the grid's colours into every cell, and then
 * positions separators and cells on a grid whose margins are 5% of a cell.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Weltador.Uma.Controls.CalendarControl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Weltador.Uma.Controls.Calendar.Android
{
    public class CalendarMonthDaysControl : ViewGroup
    {
        Context _context;

        public float CellSize { get; set; } = float.MinValue;
        /// <summary>
        /// Grid size is fixed at 6 rows by 7 columns; CreateMonthControls and PerformLayout both
        /// depend on these counts.
        /// </summary>
        int TotColumns { get;  set; } = 7;
        int TotRows { get;  set; } = 6;

        CalendarMonth _currentMonth;
        private Color _textColor;
        private Calendar.VerticalAlignment _alignment = Calendar.VerticalAlignment.Center;

        public CalendarMonthDaysControl(Context context) : base(context)
        {
            _context = context;
            this.SetBackgroundColor(Color.White);
            Initialize();
        }

        /// <summary>
        /// The children include separator lines, so only day cells are kept, sorted by the Index
        /// given at creation, which runs row by row from 0 to 41. Each read builds a new list.
        /// </summary>
        protected IEnumerable<CalendarDayControl> DayControls
        {
            get
            {
                var kids = new List<View>();
                for (var i = 0; i < ChildCount; i++)
                {
                    kids.Add(GetChildAt(i));
                }
                return kids.OfType<CalendarDayControl>().OrderBy(i => i.Index);
            }
        }

        public Color BorderColor { get; set; }
        public Color SelectionBackgroundColor { get; set; }
        public Color CurrentWeekBackgroundColor { get; set; }
        public Color DaysBackgroundColor { get; set; }
        public Color TodaysIndicatorColor { get; set; }
        public Color OtherMonthDayTextColor { get; set; }
        public Color WorkingDayTextColor { get; set; }
        public Color NonWorkingDayTextColor { get; set; }

        /// <summary>
        /// Must be set before CurrentMonth is assigned, because UnsetDaysVisibilityIndication reads
        /// its Calendar.
        /// </summary>
        public CalendarVM ParentVm { get; set; }
       
        public Calendar.VerticalAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment != value)
                {
                    _alignment = value;
                }
            }
        }

        public CalendarMonth CurrentMonth
        {
            get { return _currentMonth; }
            // Clearing the visibility flags before binding leaves IsVisibleInUi true only on days
            // this grid shows; the header's error colouring reads that flag.
            set
            {
                _currentMonth = value;

                UnsetDaysVisibilityIndication();
                AttributeMonth(value);
                HandleMonthChanged();
            }
        }

        float CellMarginProportionH => 0.05f;
        float CellMarginProportionV => 0.05f;
        /// <summary>
        /// The highest Row of a bound cell plus one. For example, when the last bound day sits in
        /// cell 34 (row 4), this gives 5. At least one cell must hold a day, because Max throws on
        /// an empty sequence.
        /// </summary>
        public int Rows => DayControls.Where(i => i.Day != null).Max(i => i.Row) + 1; 

        protected virtual void HandleMonthChanged() { }
        public Color TextColor
        {
            get { return _textColor; }

            set
            {
                _textColor = value;

            }
        }
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            PerformLayout(changed, l, t, r, b);
        }
        /// <summary>
        /// Clearing Day on each cell detaches that cell's PropertyChanged handler before the view
        /// is disposed; ToArray takes a snapshot of the cells first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var dayControl in DayControls.ToArray())
            {              
                dayControl.Day = null;
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// The month is rebound on every layout, so colours assigned after CurrentMonth still reach
        /// the cells.
        /// </summary>
        protected virtual void PerformLayout(bool changed, int l, int t, int r, int b)
        {
            LayoutDays();
            AttributeMonth(CurrentMonth);

            var count = ChildCount;

            // These are the far left and right edges in which we are performing the layout.
            var leftPos = PaddingLeft;
            var rightPos = (r - l) - PaddingRight;

            // These are the top and bottom edges in which we are performing the layout.
           var topPos = PaddingTop;
           var bottomPos = (b - t) - PaddingBottom;

           int cellMargH = 0;
           int cellWidth = 0;
           int cellMargV = 0;
           int cellHeight = 0;
           int leftMarg = 0;
           int topMarg = 0;

           // Each column is a cell plus a 5% margin on both sides, so the width is divided by 7 *
           // 1.1 = 7.7. For 780 px, cellWidth = floor(101.3) = 101, cellMargH = floor(5.06) = 5
           // and the rounding leftover is leftMarg = 780 - 70 - 707 = 3, half of which shifts the
           // whole grid right.
           cellWidth = (int)Math.Floor((rightPos - leftPos) / (TotColumns * (2 * CellMarginProportionH + 1))); // medidaCelda
           cellMargH = (int)Math.Floor((rightPos - leftPos) / (TotColumns * (2 * CellMarginProportionH + 1)) * (CellMarginProportionH)); // marginCelda
           leftMarg = (rightPos - leftPos) - 2 * TotColumns * cellMargH - TotColumns * cellWidth; // marginIzquierdo
          
           // Vertically each row takes a cell height plus three margins (one for the separator
           // line and two around the cell), with one extra margin at the top and bottom. This
           // gives rows + 0.05 * (4 + 3 * (rows - 1)).
           cellHeight = (int)Math.Floor((bottomPos - topPos) / ((TotRows) + CellMarginProportionV * ((4) + ((3) * (TotRows - 1)))));

           cellMargV = (int)Math.Floor(((bottomPos - topPos) / ((TotRows) + CellMarginProportionV * ((4) + ((3) * (TotRows - 1)))) * (CellMarginProportionV))); // marginCelda
           // For a 695 px height the divisor is 6 + 0.05 * 19 = 6.95, so cellHeight = 100 and
           // cellMargV = 5, leaving topMarg = 695 - (20 + 75 + 600) = 0. Any rounding leftover is
           // split above and below, like leftMarg.
           topMarg = (bottomPos - topPos) - ((4) * cellMargV + 3 * cellMargV * (TotRows - 1) + TotRows * cellHeight);


            for (int i = 0; i < count; i++)
            {

                var child = GetChildAt(i);

                if (child.Visibility != ViewStates.Gone)
                {
                    // The exact type test matches only SeparatorLine itself, while the day test
                    // below uses is, so cells created by an overridden CreateDayOfMonthControl are
                    // still placed.
                    if (child.GetType() == typeof(SeparatorLine))
                    {
                        var separatorLine = (SeparatorLine)child;

                        int separatorLineLefPos = leftPos + leftMarg / 2;
                        int separatorLineRigPos = rightPos - leftMarg / 2;
                        // The separator for row r sits at the top of that row's band of cellHeight
                        // + 3 margins and is one margin tall; with the numbers above, row 1's line
                        // spans 115..120.
                        int separatorLineTopPos = topPos + topMarg / 2 + separatorLine.Row * (cellHeight + 3 * cellMargV);
                        int separatorLineBotPos = separatorLineTopPos + cellMargV;

                        child.Layout(separatorLineLefPos, separatorLineTopPos, separatorLineRigPos, separatorLineBotPos);
                    }

                    if (child is CalendarDayControl)
                    {

                        var dayOfMonth = (CalendarDayControl)child;

                        var column = dayOfMonth.Column;
                        var row = dayOfMonth.Row;
                        int cellLeftPos = leftPos + leftMarg / 2 + cellMargH + column * (cellWidth + 2 * cellMargH);
                        int cellRightPos = cellLeftPos + cellWidth;
                        // A cell starts two margins below its separator, leaving a one-margin gap.
                        // With the examples above, row 1's cells span 125..225 vertically, and
                        // column c starts at 1 + 5 + c * 111.
                        int cellTopPos = topPos + topMarg / 2 + 2 * cellMargV + row * (cellHeight + 3 * cellMargV);
                        int cellBottomPos = cellTopPos + cellHeight;

                        child.Layout(cellLeftPos, cellTopPos, cellRightPos, cellBottomPos);
                    }
                }                
            }
        }

        /// <summary>
        /// Only calls each cell's DayChanged hook; colours are reapplied separately, through
        /// SetDisplayState when a cell is rebound or its day changes.
        /// </summary>
        public void Refresh()
        {
            foreach (var day in DayControls)
            {
                day.DayChanged();
            }
        }

        public void Refresh(CalendarDay day)
        {
        }


        /// <summary>
        /// Override point for a cell subclass. It runs from the constructor through Initialize, so
        /// it executes before a subclass constructor body.
        /// </summary>
        public virtual CalendarDayControl CreateDayOfMonthControl(Context context)
        {
            return new CalendarDayControl(context);
        }
        private void Initialize()
        {
            CreateMonthControls();
           
        }

        private void LayoutDays()
        {
        }

        /// <summary>
        /// Each row's separator is added ahead of its seven cells, so separators and cells are
        /// interleaved among the children; DayControls therefore sorts by Index rather than by
        /// child position.
        /// </summary>
        void CreateMonthControls() {
            var pos = 0;
            for (int r = 0; r < TotRows; r++)
            {
                var line = new SeparatorLine(_context);
                line.Row = r;
                AddView(line);

                for (int c = 0; c < TotColumns; c++)
                {
                    var day = CreateDayOfMonthControl(_context);
                    day.Row = r;
                    day.Column = c;
                    day.Index = pos++;
                    AddView(day);                    
                }
            }
        }

        /// <summary>
        /// Fills the cells in Index order, so the three day lists together must fit in the 42
        /// cells. For example, 3 previous, 31 current and 8 next days fill all 42; shorter lists
        /// leave trailing cells bound to null, which blanks and disables them. A null month leaves
        /// the cells as they are.
        /// </summary>
        void AttributeMonth(CalendarMonth month) {
            if (month == null) {
                return;
            }
            var dayIndex = 0;
            var dayControls = DayControls.ToArray();
            foreach (var day in month.PreviousMonthDays) {
                SetDayAttributes(dayControls[dayIndex++], day, false);
            }
            foreach (var day in month.Days) {
                SetDayAttributes(dayControls[dayIndex++], day, true);
            }
            foreach (var day in month.NextMonthDays) {
                SetDayAttributes(dayControls[dayIndex++], day, false);
            }
            for (int i = dayIndex; i < dayControls.Count() ;i++) {
                SetDayAttributes(dayControls[i], null, false);
            }
        }

        /// <summary>
        /// Marks the day as shown, copies the grid colours into the cell, then binds the day and
        /// its month membership.
        /// </summary>
        void SetDayAttributes(CalendarDayControl dayControl, CalendarDay day, bool inCurrentMonth) {
          
            if (day != null) {
                day.IsVisibleInUi = true;
            }
            // Every colour is pushed on each binding, before the day, so the cell paints with the
            // current colours.
            SetColors(dayControl);
            dayControl.Day = day;
            dayControl.IsInCurrentMonth = inCurrentMonth;
        }

        private void SetColors(CalendarDayControl dayControl) {
            dayControl.BorderColor = BorderColor;
            dayControl.SelectionBackgroundColor = SelectionBackgroundColor;
            dayControl.CurrentWeekBackgroundColor = CurrentWeekBackgroundColor;
            dayControl.DaysBackgroundColor = DaysBackgroundColor;
            dayControl.TodaysIndicatorColor = TodaysIndicatorColor;
            dayControl.OtherMonthDayTextColor = OtherMonthDayTextColor;
            dayControl.WorkingDayTextColor = WorkingDayTextColor;
            dayControl.NonWorkingDayTextColor = NonWorkingDayTextColor;
        }

        /// <summary>
        /// Resets the flag across the whole calendar, not just this grid's cells, so days shown for
        /// the previous month lose it before the new month is bound.
        /// </summary>
        public void UnsetDaysVisibilityIndication() {
            foreach (var day in ParentVm.Calendar.AllDays.Where(i => i.IsVisibleInUi)) {
                day.IsVisibleInUi = false;
            }
        }
    }
}
