/*
 * Switches between a day-details panel and a no-selection message, depending on how many assigned
 * days are visible in the UI. Each assignment to DaySummaries calls Update, which clears the
 * children and attaches exactly one of the two views created in Initialize. Choosing the details
 * panel also hands it the full collection and the current hour commands. The class also carries
 * Site and Disposed for IComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.Content;
using Android.Widget;
using System.Linq;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android
{
    class DaysSummaryView : LinearLayout, IComponent
    {
        private Android.Content.Context _context;
        private DaysDetailView daysView;
        private DaysDetailsNoSelection noSelectionView;
        int layoutWidth;
        int layoutHeight;
        int _controllerHeight;
        int _controllerWidth;
        /// <summary>
        /// Null until the first assignment; Update treats null as zero visible days.
        /// </summary>
        System.Collections.Generic.IEnumerable<DayVM> _daySummaries;
        public event EventHandler Disposed;

        public DaysSummaryView(Context context) : base(context)
        {
            this._context = context;
            Initialize();
        }

        public ISite Site { get; set; }

        public ICommand ProjectHoursCommand { get; set; }

        public ICommand WorkOrderHoursCommand { get; set; }

        public System.Collections.Generic.IEnumerable<DayVM> DaySummaries
        {
            get { return _daySummaries; }
            set
            {
                _daySummaries = value;
                Update();
            }
        }

        /// <summary>
        /// Both children are given the full inner area, so whichever one is attached fills this
        /// view.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            layoutWidth = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
            layoutHeight = Android.Views.View.MeasureSpec.GetSize(heightMeasureSpec) - PaddingBottom - PaddingTop;
            _controllerHeight = layoutHeight;
            _controllerWidth = layoutWidth;

            daysView.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            noSelectionView.LayoutParameters = new LayoutParams(_controllerWidth, _controllerHeight);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        private void Initialize()
        {
            noSelectionView = new DaysDetailsNoSelection(_context);

            daysView = new DaysDetailView(_context)
            {
                Orientation = Orientation.Vertical
            };

            // DaySummaries is still null at this point, so a new view starts out showing the
            // no-selection message.
            Update();
        }

        void Update()
        {
            // Counts only days whose Day.IsVisibleInUi is true. The details panel still receives
            // the whole collection, so its sums include hidden days as well.
            var daysCount = DaySummaries == null ? 0 : DaySummaries.Count(i => i.Day.IsVisibleInUi);
            var view = daysCount > 0 ? GetDetailsView() : GetDetailNoSelectionView();
        }

        Android.Views.View GetDetailsView()
        {
            // Assigning the collection makes the details panel recompute its totals. The commands
            // are copied here, so a command set later reaches the panel only on the next
            // DaySummaries assignment.
            daysView.DaySummaries = DaySummaries;
            daysView.ProjectHoursCommand = ProjectHoursCommand;
            daysView.WorkOrderHoursCommand = WorkOrderHoursCommand;

            // Clearing first keeps exactly one child attached.
            RemoveAllViews();
            AddView(daysView);

            return daysView;
        }

        Android.Views.View GetDetailNoSelectionView()
        {
            RemoveAllViews();
            AddView(noSelectionView);

            return noSelectionView;
        }
    }
}
