/*
 * Shows a column of five hour totals (planned, presence, absence, project and work order) summed
 * over the days assigned to DaySummaries. The constructor calls Initialize, which builds the rows
 * once. Assigning DaySummaries fills the rows through ShowDays and subscribes to the first day's
 * refresh event, so later refreshes recompute the totals on the UI thread. The project and
 * work-order rows are attached only when their reporting switch is on, and become tappable only
 * for a single day with schedule data; a tap runs the ProjectHoursCommand or WorkOrderHoursCommand
 * set by the owner.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.UI;
using TimeTracker.Core;
using System.Linq;
using TimeTracker.Core.Data;
using System.Collections.Generic;

namespace com.weltatro.timetracker10.android
{
    internal class DaysDetailView : LinearLayout
    {

        public static int ViewIdentity { get; set; } = 1;

        /// <summary>
        /// The five rows are created once in Initialize and reused; OnMeasure and ShowDays update
        /// all five, including rows that were never added as children.
        /// </summary>
        Controls.FloatDetailLine _scheduledLine;
        Controls.FloatDetailLine _presenceLine;
        Controls.FloatDetailLine _absenceLine;
        Controls.FloatDetailLine _projectLine;
        Controls.FloatDetailLine _workOrderLine;
        Android.Content.Context _context;
        float layoutWidth;
        float layoutHeight;
        int _controllerHeight;
        int _controllerWidth;
        /// <summary>
        /// Share of the inner height each row receives; with all five rows shown they take 60% of
        /// the height together.
        /// </summary>
        float ControllerHeightFactor = 0.12f;
        float ControllerpaddingHorizontalFactor = 0.02f;
        /// <summary>
        /// Never assigned in this class, so it stays 0 and OnMeasure gives the rows no top or
        /// bottom padding.
        /// </summary>
        float ControllerpaddingVerticalFactor;

        public ICommand Command { get; set; }

        IEnumerable<DayVM> _daySummaries;
        public IEnumerable<DayVM> DaySummaries
        {
            get { return _daySummaries; }
            // Detaches the handler from the first day of the old collection before replacing it,
            // so that day no longer refreshes this view; only the first day of the new collection
            // is subscribed, and ShowDays runs at once so the rows show the new totals before any
            // refresh event arrives.
            set
            {
                if (DaySummaries.HasAny())
                {
                    DaySummaries.First().OnRequestRefresh -= HandleRefreshRequest;
                }
                _daySummaries = value;
                if (DaySummaries.HasAny())
                {
                    ShowDays();
                    DaySummaries.First().OnRequestRefresh += HandleRefreshRequest;
                }
            }
        }


        /// <summary>
        /// Rows are Android views, so ShowDays is queued through RunOnUiThread; the cast requires
        /// the constructor's context to be an Activity, otherwise it throws InvalidCastException.
        /// </summary>
        private void HandleRefreshRequest(object sender, EventArgs args)
        {
            ((Android.App.Activity)_context).RunOnUiThread(() => ShowDays());
        }

        public ICommand ProjectHoursCommand { get; set; }

        public ICommand WorkOrderHoursCommand { get; set; }

        /// <summary>
        /// True only when exactly one day is assigned and HasAny reports schedule data for it; any
        /// multi-day selection keeps the drill-down rows from reacting to taps.
        /// </summary>
        bool CanShowDetails { get { return DaySummaries.HasAny(i => i.HasScheduleData) && DaySummaries.Count() == 1; } }

        public DaysDetailView(Android.Content.Context context) : base(context)
        {
            this._context = context;
            Initialize();

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Inner size after this view's own padding; the row sizes below are derived from it.
            layoutWidth = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
            layoutHeight = Android.Views.View.MeasureSpec.GetSize(heightMeasureSpec) - PaddingBottom - PaddingTop;
            // Example: inner width 400 and height 500 give each row 400 x 60 (floor(500 * 0.12))
            // and a horizontal padding of floor(400 * 0.02) = 8 on both sides.
            _controllerHeight = (int)Math.Floor(layoutHeight * ControllerHeightFactor);
            _controllerWidth = (int)Math.Floor(layoutWidth);

            _scheduledLine.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            _absenceLine.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            _presenceLine.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            _projectLine.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            _workOrderLine.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);

            var left = (int)Math.Floor(_controllerWidth * ControllerpaddingHorizontalFactor);
            var right = (int)Math.Floor(_controllerWidth * ControllerpaddingHorizontalFactor);
            var top = (int)Math.Floor(_controllerHeight * ControllerpaddingVerticalFactor);
            var bottom = (int)Math.Floor(_controllerHeight * ControllerpaddingVerticalFactor);

            _scheduledLine.SetPadding(left, top, right, bottom);
            _absenceLine.SetPadding(left, top, right, bottom);
            _presenceLine.SetPadding(left, top, right, bottom);
            _projectLine.SetPadding(left, top, right, bottom);
            _workOrderLine.SetPadding(left, top, right, bottom);

            // Runs after the LayoutParameters are replaced so that LinearLayout measures the
            // children with the new sizes.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }


        public void Initialize()
        {
            // The planned-time row is the only bold one; all rows share size 15 and the same
            // color.
            _scheduledLine = new Controls.FloatDetailLine(_context)
            {
                TextLable = TimeTracker.Localisation.Resources.PlannedTime,
                Boldproperty = true,
                TextSize = 15,
                TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorPurple.AsDroidColor()
            };
            AddView(_scheduledLine);

            _presenceLine = new Controls.FloatDetailLine(_context)
            {
                TextLable = TimeTracker.Localisation.Resources.PresenceTime,
                TextSize = 15,
                TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorPurple.AsDroidColor()
            };
            AddView(_presenceLine);

            _absenceLine = new Controls.FloatDetailLine(_context)
            {
                TextLable = TimeTracker.Localisation.Resources.AbsenceTime,
                TextSize = 15,
                TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorPurple.AsDroidColor()
            };
            AddView(_absenceLine);

            _projectLine = new Controls.FloatDetailLine(_context)
            {
                TextLable = TimeTracker.Localisation.Resources.ProjectTime,
                TextSize = 15,
                Next = ">",
                TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorPurple.AsDroidColor(),
                Command = Weltador.Uma.UI.Command.FromMethod(RequestProjectHours)
            };
            // The project row is built even when reporting is off so that ShowDays can always
            // assign it; it is simply never attached as a child.
            if (AppParameterExtensions.IsProjectReportingEnabled)
            {
                AddView(_projectLine);
            }

            _workOrderLine = new Controls.FloatDetailLine(_context)
            {
                TextLable = TimeTracker.Localisation.Resources.WorkOrderTime,
                TextSize = 15,
                Next = ">",
                TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorPurple.AsDroidColor(),
                Command = Weltador.Uma.UI.Command.FromMethod(RequestWorkOrderHours)
            };
            if (AppParameterExtensions.IsWorkOrderReportingEnabled)
            {
                AddView(_workOrderLine);
            }
        }

        /// <summary>
        /// Sets the tap state before the values; the work-order row copies the project row's flag.
        /// Each total is summed over every assigned day and cast to float.
        /// </summary>
        private void ShowDays()
        {
            _projectLine.CanTap = CanShowDetails;
            _workOrderLine.CanTap = _projectLine.CanTap;

            _scheduledLine.Value = (float)DaySummaries.Sum(i => i.DailyScheduleHours);
            _presenceLine.Value = (float)DaySummaries.Sum(i => i.PresHours);
            _absenceLine.Value = (float)DaySummaries.Sum(i => i.AbsenceHours);
            _projectLine.Value = (float)DaySummaries.Sum(i => i.ProjectHours);
            _workOrderLine.Value = (float)DaySummaries.Sum(i => i.WorkOrderHours);
        }


        /// <summary>
        /// Executes with a null parameter and does nothing while no command is set;
        /// RequestWorkOrderHours behaves the same way for WorkOrderHoursCommand.
        /// </summary>
        void RequestProjectHours()
        {
            if (ProjectHoursCommand != null)
                ProjectHoursCommand.Execute(null);
        }

        void RequestWorkOrderHours()
        {
            if (WorkOrderHoursCommand != null)
                WorkOrderHoursCommand.Execute(null);
        }
    }
}
