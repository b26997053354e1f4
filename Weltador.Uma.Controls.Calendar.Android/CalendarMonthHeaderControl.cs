/*
 * Draws the month header: a centred row holding a previous arrow, the month title and a next
 * arrow, above seven weekday labels aligned with the day grid's columns. Clicking an arrow only
 * invokes the OnRequestPreviousMonth or OnRequestNextMonth delegate; the owner then sets
 * MonthTitle, CanSelectPrevious, CanSelectNext and CurrentMonth. UpdateDisplay colours the arrows
 * and the title from the error state of days in ParentVm.Calendar. It tells shown days from hidden
 * ones by the IsVisibleInUi flags kept by the day grid. Weekday label colours are recomputed from
 * ParentCalendar on each layout.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.CalendarControl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Weltador.Uma.Controls.Calendar.Android
{
    public class CalendarMonthHeaderControl : ViewGroup
    {
        Context _context;

        public float BorderWidth { get; set; } = 1;
        private List<TextView> DayLabels { get; set; }
 
        int TotColumns { get; set; } = 7;

        TextView _headerLabel;
        TextView _selectPrevious;
        TextView _selectNext;
        private const float BUTTON_OFFSET = 24;

        public CalendarVM ParentVm { get; set; }
        public CalendarMonth CurrentMonth { get; set; }

        public Color WorkingDayTextColor { get; set; }
        public Color NonWorkingDayTextColor { get; set; }
        public CalendarDefinition ParentCalendar { get; set; }

        /// <summary>
        /// Public delegate fields rather than events, so any holder can replace or invoke them.
        /// </summary>
        public EventHandler OnRequestPreviousMonth;
        public EventHandler OnRequestNextMonth;

        public string MonthTitle
        {
            get { return _monthTitle; }
            set
            {
                _monthTitle = value;
                _headerLabel.Text = value;
            }
        }
        private string _monthTitle;

        /// <summary>
        /// Enabling or disabling also changes the arrow's colour, but only the next time
        /// UpdateDisplay runs.
        /// </summary>
        public bool CanSelectPrevious
        {
            get
            {
                return _canSelectPrevious;
            }
            set
            {
                _canSelectPrevious = value;
                _selectPrevious.Enabled = value;
            }
        }
        private bool _canSelectPrevious;

        public bool CanSelectNext
        {
            get { return _canSelectNext; }
            set
            {
                _canSelectNext = value;
                _selectNext.Enabled = value;
            }
        }

        /// <summary>
        /// The setter writes exactly seven labels from the first seven names, so fewer than seven
        /// names make First throw and extra names are ignored. The getter is lazy and reads the
        /// labels' text when it is enumerated.
        /// </summary>
        public IEnumerable<string> WeekdayNames
        {
            get
            {
                return DayLabels.Select(i => i.Text);
            }

            set
            {
                for (var i = 0; i < 7; i++)
                {
                    DayLabels.Skip(i).First().Text = value.Skip(i).First();
                }
            }
        }

        /// <summary>
        /// Judged from the first label alone.
        /// </summary>
        public bool HasWeekdayNames => DayLabels.First().Text != "";

        public double AnimationDuration { get; set; }

        private bool _canSelectNext;

        public CalendarMonthHeaderControl(Context context) : base(context)
        {
            _context = context;
            this.SetBackgroundColor(Color.White);

            Initialize();
        }

        float ControllersWidthProp => 0.6f;
        float ControllersHeightProp => 0.56f;
        float BtnControllersWidthProp => 1.0f / 6.0f;
        float CellMarginProportionH => 0.05f;

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            PerformLayout(changed, l, t, r, b);
        }

        /// <summary>
        /// Reads Enabled from the arrows and needs ParentVm set. CurrentMonth may be null, in which
        /// case enabled arrows stay black.
        /// </summary>
        public virtual void UpdateDisplay()
        {
            var daysWithErrors  = ParentVm.Calendar.AllDays.Where(i=>i.HasNotifiableErrors).ToArray();

            // Previous arrow: dark gray when disabled; red when some error day is off screen and
            // compares before the month's last day, meaning it lies earlier than the grid; black
            // otherwise.
            _selectPrevious.SetTextColor(_selectPrevious.Enabled ?
                CurrentMonth != null &&
                daysWithErrors.Any(i => !i.IsVisibleInUi && i < CurrentMonth.Days.Last()) ? Colors.WeltadorRed.AsDroidColor() : Color.Black : Colors.DarkGray.AsDroidColor());

            // The title turns red when an error day is among the days currently shown in the grid.
            _headerLabel.SetTextColor(daysWithErrors.HasAny(i => i.IsVisibleInUi) ? Colors.WeltadorRed.AsDroidColor() : Color.Black);

            // Next arrow: same rule as the previous arrow, but for hidden error days that compare
            // after the month's last day.
            _selectNext.SetTextColor(_selectNext.Enabled ? CurrentMonth != null && daysWithErrors.Any(i => !i.IsVisibleInUi && i > CurrentMonth.Days.Last())? Colors.WeltadorRed.AsDroidColor() : Color.Black : Colors.DarkGray.AsDroidColor());
        }

        /// <summary>
        /// For a 700x100 content area, controllersWidth = 420, each arrow 70 and the title 280; the
        /// block is centred, so the arrows span 140..210 and 490..560. separationHeight =
        /// floor(2.8) = 2, and the weekday labels get 100 - (56 + 6) = 38 px.
        /// </summary>
        protected virtual void PerformLayout(bool changed, int l, int t, int r, int b)
        {
            // These are the far left and right edges in which we are performing the layout.
            var leftPos = PaddingLeft;
            var rightPos = (r - l) - PaddingRight;

            // These are the top and bottom edges in which we are performing the layout.
            var topPos = PaddingTop;
            var bottomPos = (b - t) - PaddingBottom;

            int numOfControllers = 3;

            int globalWidth = rightPos - leftPos;
            int globalHeight = bottomPos - topPos;

            int leftMargin = leftPos;
            int rightMargin = rightPos;
            int topMargin = topPos;
            int bottomMargin = bottomPos;

            int controllersWidth = 0;
            int controllersHeight = 0;
            int cellWidth = 0;
            int cellHeight = 0;
            int daysLabelsHeight = 0;


            ///// CONTROLLERS WIDTH SETING

            controllersWidth = (int)Math.Floor(globalWidth * ControllersWidthProp);
            cellWidth = (int)Math.Floor(controllersWidth * BtnControllersWidthProp);
            int headerLabelWidth = controllersWidth - (numOfControllers - 1) * cellWidth;

            // The left edge is the leftover width minus its floored half, which centres the block
            // with any odd pixel going to the left margin.
            int controllersLeftMargin = leftMargin + globalWidth - (headerLabelWidth + 2 * cellWidth) - (int)Math.Floor((globalWidth - (headerLabelWidth + 2 * cellWidth)) / 2f);

            ///// CONTROLLERS HEIGHT SETING

            controllersHeight = (int)Math.Floor(globalHeight * ControllersHeightProp);
            cellHeight = controllersHeight;

            int separationHeight = (int)Math.Floor(controllersHeight * 0.05f);
            daysLabelsHeight = globalHeight - (controllersHeight + 3 * separationHeight);
            // Because daysLabelsHeight was derived as the remainder, the bracketed term works out
            // to zero, so the controls start one separation below the top.
            int controllersTopMargin = topMargin + separationHeight + (globalHeight - (controllersHeight + daysLabelsHeight + 3 * separationHeight));

            _selectPrevious.Layout(controllersLeftMargin, controllersTopMargin, controllersLeftMargin + cellWidth, controllersTopMargin + controllersHeight);
            controllersLeftMargin += cellWidth;
            _headerLabel.Layout(controllersLeftMargin, controllersTopMargin, controllersLeftMargin + headerLabelWidth, controllersTopMargin + controllersHeight);
            controllersLeftMargin += headerLabelWidth;
            _selectNext.Layout(controllersLeftMargin, controllersTopMargin, controllersLeftMargin + cellWidth, controllersTopMargin + controllersHeight);

            var labelsLeftOffset = 0;
            var labelsRightOffset = 0;

            var labelWidht = 0;
            var marginDayLabel = 0;
            // The labels start two separations below the controls, so the three separations match
            // exactly the height subtracted for them above.
            var daysLabelsTopMargin = controllersTopMargin + controllersHeight + 2 * separationHeight;

            // Uses the same 7 * 1.1 column split as CalendarMonthDaysControl, so each label lines
            // up with its column of day cells. headerLabelWidth is reused to hold the rounding
            // leftover, half of which offsets the first label.
            labelWidht = (int)Math.Floor(globalWidth / (TotColumns * (2 * CellMarginProportionH + 1))); // medidaCelda
            marginDayLabel = (int)Math.Floor(globalWidth / (TotColumns * (2 * CellMarginProportionH + 1)) * (CellMarginProportionH)); // marginCelda
            headerLabelWidth = (rightPos - leftPos) - 2 * TotColumns * marginDayLabel - TotColumns * labelWidht; // marginIzquierdo

            for (int i = 0; i < TotColumns; i++)
            {
                labelsLeftOffset = leftPos + headerLabelWidth / 2 + marginDayLabel + i * (labelWidht + 2 * marginDayLabel);
                labelsRightOffset = labelsLeftOffset + labelWidht;
                // The colour is reapplied on every layout, so a change to ParentCalendar shows
                // after the next layout pass.
                DayLabels[i].SetTextColor(IsNonWorkingDay(i) ? NonWorkingDayTextColor : WorkingDayTextColor);
                DayLabels[i].Layout(labelsLeftOffset, daysLabelsTopMargin, labelsRightOffset, daysLabelsTopMargin + daysLabelsHeight);
            }
        }

        /// <summary>
        /// Maps a column to the DayOfWeek of the matching entry in ParentCalendar.CurrentWeekDays
        /// and checks it against RecurrentNonWorkingDays; without a ParentCalendar every label
        /// counts as a working day.
        /// </summary>
        bool IsNonWorkingDay(int dayIndex) {
            if (ParentCalendar == null) {
                return false;
            }
            return ParentCalendar.RecurrentNonWorkingDays.Any(d => d == ParentCalendar.CurrentWeekDays.Skip(dayIndex).First().DayOfWeek);
        }

        /// <summary>
        /// Children are added as title, previous arrow, next arrow, then the seven weekday labels,
        /// which have no text set until WeekdayNames is assigned.
        /// </summary>
        void Initialize()
        {
            _headerLabel = new TextView(_context) { Text = MonthTitle, Gravity = GravityFlags.Center };
            _headerLabel.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 18);
            _headerLabel.SetTextColor(Color.Black);
            AddView(_headerLabel);

            _selectPrevious = new TextView(_context) { Text = "◀︎", Gravity = GravityFlags.Center };
            _selectPrevious.SetTextColor(Color.Black);
            _selectPrevious.SetPadding(0, 3, 0, 0);;
            AddView(_selectPrevious);

            // The sender passed on is the arrow view, not this header; a click with no delegate
            // assigned does nothing.
            _selectPrevious.Click += (s, e) =>
            {
                OnRequestPreviousMonth?.Invoke(s, e);
            };

            _selectNext = new TextView(_context) { Text = "▶︎", Gravity = GravityFlags.Center };
            _selectNext.SetTextColor(Color.Black);
            _selectNext.SetPadding(0, 3, 0, 0);
            AddView(_selectNext);

            _selectNext.Click += (s, e) =>
            {
                OnRequestNextMonth?.Invoke(s, e);
            };

            DayLabels = new List<TextView>();
            
            for (int i = 0; i < TotColumns; i++) {
                var dayLabel = new TextView(_context) { Gravity = GravityFlags.Center };
                dayLabel.SetBackgroundColor(Color.White);
                DayLabels.Add(dayLabel);
                AddView(DayLabels[i]);
            }
        }
    }
}
