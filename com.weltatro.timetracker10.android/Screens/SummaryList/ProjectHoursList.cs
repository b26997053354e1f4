/*
 * Lists the project hour transactions of the day held by a day view model, with a green circle
 * showing each row's InternalQuantity, and lets the user swipe between days and open the project
 * hours screen. OnCreate runs Resolver.BuildUp, which calls the injection method Initialize to
 * take Global.VM, and then wraps the list in a gesture overlay. OnStart loads the rows and
 * subscribes to the view model's refresh event until OnStop. A recognised swipe changes _vm.Day to
 * the neighbouring day, reloads the list and rebuilds the options menu. Navigation hands a
 * ProjectHoursParameters over through Global.ProjectHoursParamGlobal.
 */
using Android.App;
using Android.Gestures;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Weltador.Uma.Controls;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using Weltador.Uma.UI.Summaries;
using Weltador.Uma.Utility;
using TimeTracker.Core;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Parameters;
using TimeTracker.Core.Summaries;
using Microsoft.Practices.Unity;
using MenuItem = Weltador.Uma.UI.Controls.MenuItem;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Screens.SummaryList
{
    [Activity(Label = "ProjectHoursList")]
    public class ProjectHoursList : SummaryListActivity<ProjectHoursSummary>
    {
        private IDataHandler _data;
        private IUiController _uiController;
        private INavigationService _navigationService;

        /// <summary>
        /// Set up in InitSwipe: the overlay and gesture library are released in OnDestroy, and the
        /// list runs the swipe transition.
        /// </summary>
        private GestureOverlayView _gestureOverlayView;
        private GestureLibrary _gestureLib;
        private NestedScrollingListView _listView;
        private ViewGroup _containerView;

        /// <summary>
        /// Day view model taken from Global.VM in Initialize; swipes change its Day, and LoadData
        /// and the options menu read from it.
        /// </summary>
        TimeTracker.Core.DayVM _vm;
        private DisplayMetrics _metrics;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = TimeTracker.Localisation.Resources.FormTitleProjectHours;
            _metrics = this.Resources.DisplayMetrics;

            // BuildUp runs Initialize, so _vm is set before OnStart; InitSwipe follows and expects
            // the content view to hold the Details list already.
            Weltador.Uma.Framework.Resolver.BuildUp(this);

            InitSwipe();
        }

        public override bool ShowNavigationMenu
        {
            get { return false; }
        }

        /// <summary>
        /// Loads the gestures from a raw resource and reparents the list. The list is removed from
        /// its parent and added to an overlay that draws no gesture trail, and the overlay then
        /// takes the list's place in that parent.
        /// </summary>
        public void InitSwipe()
        {
            _gestureLib = GestureLibraries.FromRawResource(this, Resource.Raw.gestures);
            if (!_gestureLib.Load())
                Finish();

            _gestureOverlayView = new GestureOverlayView(this);
            _gestureOverlayView.GestureVisible = false;
            _gestureOverlayView.GesturePerformed += GestureOverlayViewOnGesturePerformed;
            _gestureOverlayView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            _listView = FindViewById<NestedScrollingListView>(Resource.Id.Details);
            _containerView = (ViewGroup)_listView.Parent;

            // The list is moved inside the gesture overlay so swipes over the rows reach the
            // overlay; MatchParent makes the overlay fill its parent.
            _containerView.RemoveView(_listView);
            _gestureOverlayView.AddView(_listView);
            _containerView.AddView(_gestureOverlayView);
        }

        /// <summary>
        /// Resolver.BuildUp calls this through the InjectionMethod attribute; it hides the base
        /// Initialize and forwards uiController with null. The sort comparer orders rows by
        /// ascending RowId, the same order in which LoadData adds them.
        /// </summary>
        [Microsoft.Practices.Unity.InjectionMethod]
        public new void Initialize(IDataHandler data, IUiController uiController, INavigationService navigationService)
        {
            base.Initialize(uiController, null);
            _data = data;
            _uiController = uiController;
            _navigationService = navigationService;
            _vm = Global.VM;

            //Set the default sorting
            Items.Sort = (x, y) => Comparer<long>.Default.Compare(x.ProjectTransaction.RowId, y.ProjectTransaction.RowId);
        }

        protected override void OnStart()
        {
            base.OnStart();
            LoadData();

            // Subscribed after the first load and removed in OnStop, so a stopped screen does not
            // reload on refresh requests.
            _vm.OnRequestRefresh += VM_OnRequestRefresh;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _vm.OnRequestRefresh -= VM_OnRequestRefresh;
        }

        private void VM_OnRequestRefresh(object sender, EventArgs e)
        {
            // RunOnUiThread makes sure that LoadData, which changes views, runs on the UI thread
            // whichever thread raises the event.
            RunOnUiThread(() => 
                {
                    LoadData();
                });
        }

        private void LoadData()
        {
            // A fresh adapter is built on every load and given the current SummaryDef, which
            // GetItemView passes on to each row panel.
            Adapter = new ProjectHoursTableViewSource(_metrics) { SummaryDef = SummaryDef };

            // Items are cleared and refilled from _vm.ProjectTransactions in RowId order; after a
            // swipe changes _vm.Day, this reload reads ProjectTransactions again.
            using (Items.DeferRefresh())
            {
                Items.Clear();

                ProgressBar.Visibility = ViewStates.Visible;
                foreach (var projectTransaction in _vm.ProjectTransactions.OrderBy(i => i.RowId))
                {
                    Items.Add(new ProjectHoursSummary(projectTransaction));
                }
                ProgressBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Row adapter whose trailing view is a NullableDoubleLabel circle showing the
        /// transaction's InternalQuantity.
        /// </summary>
        private class ProjectHoursTableViewSource : SummaryListAdapter<ProjectHoursSummary>
        {
            private DisplayMetrics _metrics;
            /// <summary>
            /// Share of the screen width the circle takes: on a screen 1080 pixels wide, 1080 *
            /// 0.16 = 172.8, which the cast cuts down to 172 pixels.
            /// </summary>
            private float _circleWidthFactor = 0.16f;

            public ProjectHoursTableViewSource(DisplayMetrics metrics)
            {
                _metrics = metrics;
            }

            public override View GetItemView(ProjectHoursSummary item, View convertView, ViewGroup parent, int itemPosition)
            {
                SummaryPanelContainer container = convertView as SummaryPanelContainer;
                if (container == null)
                    container = new SummaryPanelContainer(parent.Context);

                ContentView contentView = container.TrailingView as ContentView;
                // The label is built once per container, with its width taken from the display
                // metrics given to the adapter. Its Value is assigned again right after this block
                // on every call, because a recycled container still shows the quantity of the
                // transaction it held before.
                if (contentView == null)
                {
                    contentView = new ContentView(parent.Context);
                    var content = new Controls.NullableDoubleLabel(parent.Context)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
                        Value = item.ProjectTransaction.InternalQuantity,
                        TextSize = 12,
                        CircleColor = Colors.WeltadorGreen.AsDroidColor(),
                        TextColor = Android.Graphics.Color.White
                    };
                    content.SetWidth((int)(_metrics.WidthPixels * _circleWidthFactor));
                    contentView.Content = content;
                    container.TrailingView = contentView;
                }
                ((Controls.NullableDoubleLabel)contentView.Content).Value = item.ProjectTransaction.InternalQuantity;
                // Panel data and definition are refreshed on each call, then Invalidate requests a
                // redraw of the reused or new container.
                container.SummaryPanel.DataContext = item;
                container.SummaryPanel.SummaryDef = SummaryDef;
                container.Invalidate();

                return container;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The add action is shown only when the day allows edits; a swipe to another day
            // builds the menu again.
            if (_vm.Day.EnableDayEditOptions)
                menu.Add(new ActionMenuItem("", null) { ShowAsAction = ShowAsAction.Always, Icon = Resource.Drawable.ic_add, Order = 1 });
        
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.Order)
            {
                case 1:
                    // The add action sets ProjectHoursLine to null so no existing transaction is
                    // passed; the view model goes in through the constructor.
                    Global.ProjectHoursParamGlobal = new ProjectHoursParameters(_vm)
                    {
                        ProjectHoursLine = null,
                    };
                    _navigationService.NavigateTo(NavigationLocations.ProjectHours);
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Picks the prediction with the highest score, keeping only scores above 1; with no such
        /// prediction the gesture is ignored.
        /// </summary>
        private void GestureOverlayViewOnGesturePerformed(object sender, GestureOverlayView.GesturePerformedEventArgs e)
        {
            Android.Gestures.Prediction prediction = _gestureLib.Recognize(e.Gesture)
                .OrderByDescending(p => p.Score)
                .Where(p => p.Score > 1)
                .FirstOrDefault();

            if (prediction == null) return;
            // A gesture named swipe_right maps to SwipeDirection.Left and so to the previous day;
            // swipe_left maps to SwipeDirection.Right and the next day. Any other name does
            // nothing.
            switch (prediction.Name)
            {
                case "swipe_right":
                    SwipeToDay(SwipeDirection.Left);
                    break;
                case "swipe_left":
                    SwipeToDay(SwipeDirection.Right);
                    break;
            }
        }

        private void SwipeToDay(SwipeDirection direction)
        {
            // A null result means there is no adjacent day, and then nothing happens.
            var day = direction == SwipeDirection.Right
                ? _vm.Parent.GetNextDay(_vm.Day)
                : _vm.Parent.GetPreviousDay(_vm.Day);

            // The day change runs in the callback passed to ActionBehindSwipeTransition with the
            // value 200. The neighbour is cast to TimeTrackerDay and stored in _vm.Day, the rows
            // are reloaded, and InvalidateOptionsMenu makes OnCreateOptionsMenu check the new
            // day's EnableDayEditOptions.
            if (day != null)
                _listView.ActionBehindSwipeTransition(direction, 200, () =>
                {
                    _vm.Day = (TimeTrackerDay) day;
                    LoadData();
                    InvalidateOptionsMenu();
                });
        }

        /// <summary>
        /// Detaches the gesture handler and disposes the overlay and gesture library created in
        /// InitSwipe before the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            _gestureOverlayView.GesturePerformed -= GestureOverlayViewOnGesturePerformed;
            if (_gestureOverlayView != null)
                _gestureOverlayView.Dispose();

            if (_gestureLib != null)
                _gestureLib.Dispose();

            base.OnDestroy();
        }

        protected override void OnItemSelected(ProjectHoursSummary item)
        {
            if (item != null)
            {
                // Opening a row passes the tapped transaction as ProjectHoursLine together with
                // the view model, set in the global before NavigateTo.
                Global.ProjectHoursParamGlobal = new ProjectHoursParameters(_vm)
                {
                    ProjectHoursLine = item.ProjectTransaction,
                };
                _navigationService.NavigateTo(NavigationLocations.ProjectHours);
            }
        }
    }
}
