/*
 * Lists the work order codings of one day view model, handed over through Global.VM, as summary
 * rows sorted by row id, each ending in a green circle that shows the coding's quantity. OnCreate
 * builds up the activity, which runs the injection method Initialize to take the VM, and then
 * wraps the list in a gesture overlay. OnStart loads the rows and listens for the VM's refresh
 * requests until OnStop. Tapping a row or the plus item stores parameters in a global and opens
 * the work order hours form, and a recognised swipe moves the VM to another day and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Gestures;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Summaries;
using TimeTracker.Core.Summaries;
using TimeTracker.Core.Forms;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.Controls;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Screens.SummaryList
{
    [Activity(Label = "WorkOrderHoursList")]
    public class WorkOrderHoursList : SummaryListActivity<WorkOrderHoursSummary>
    {
        TimeTracker.Core.Interfaces.IDataHandler _data;
        private INavigationService _navigationService;
        DisplayMetrics _metrics;
        GestureOverlayView _gestureOverlayView;
        GestureLibrary _gestureLib;
        private Weltador.Uma.UI.Controls.NestedScrollingListView _listView;
        ViewGroup _containerView;
        TimeTracker.Core.DayVM _vm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = TimeTracker.Localisation.Resources.FormTitleWorkOrderHours;

            // Metrics are read before BuildUp and InitSwipe; each adapter LoadData creates gets
            // them to size the hours circle.
            _metrics = Resources.DisplayMetrics;

            Weltador.Uma.Framework.Resolver.BuildUp(this);

            InitSwipe();
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }

        private class WorkOrderHoursTableViewSource : SummaryListAdapter<WorkOrderHoursSummary>
        {
            DisplayMetrics _metrics;
            /// <summary>
            /// Circle width is this share of the screen width: on a 1080 px wide screen, (int)(1080
            /// * 0.16) gives 172 px.
            /// </summary>
            float _circleWidthFactor = 0.16f;

            public WorkOrderHoursTableViewSource(DisplayMetrics metrics)
            {
                _metrics = metrics;
            }

            public override Android.Views.View GetItemView(WorkOrderHoursSummary item, Android.Views.View convertView, ViewGroup parent, int itemPosition)
            {
                // A recycled row arrives as convertView; anything that is not a
                // SummaryPanelContainer, or null, gets a new container.
                var view = convertView as SummaryPanelContainer;

                if (view == null)
                {
                    view = new SummaryPanelContainer(parent.Context);
                }

                // The trailing label is built only when the recycled container has no trailing
                // view yet; its value is set below for every item bound to the row.
                var hours_cv = view.TrailingView as ContentView;
                if (hours_cv == null)
                {
                    hours_cv = new ContentView(parent.Context);
                    var hours_dl= new com.weltatro.timetracker10.android.Controls.NullableDoubleLabel(parent.Context);
                    hours_dl.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    hours_dl.Value = item.WorkOrderTransaction.Quantity;
                    hours_dl.TextSize = 12;
                    hours_dl.CircleColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorGreen.AsDroidColor();
                    hours_dl.TextColor = Android.Graphics.Color.White;
                    hours_dl.SetWidth((int)(_metrics.WidthPixels * _circleWidthFactor));

                    hours_cv.Content = hours_dl;
                    view.TrailingView = hours_cv;
                }
                ((com.weltatro.timetracker10.android.Controls.NullableDoubleLabel)hours_cv.Content).Value = item.WorkOrderTransaction.Quantity;

                // The panel is rebound to this item and the adapter's SummaryDef on every call,
                // whether the row is new or reused.
                view.SummaryPanel.DataContext = item;
                view.SummaryPanel.SummaryDef = SummaryDef;

                view.Invalidate();
                return view;
            }

        }

        public void InitSwipe()
        {
            // The recogniser loads its gestures from the raw Swipe resource; if loading fails the
            // activity is asked to finish.
            _gestureLib = GestureLibraries.FromRawResource(this, Resource.Raw.Swipe);
            if (!_gestureLib.Load())
            {
                Finish();
            }

            _gestureOverlayView = new GestureOverlayView(this);
            _gestureOverlayView.GestureVisible = false;
            _gestureOverlayView.GesturePerformed += GestureOverlayViewOnGesturePerformed;
            _gestureOverlayView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.FillParent);

            _listView = FindViewById<Weltador.Uma.UI.Controls.NestedScrollingListView>(Resource.Id.lvWorkOrderHoursList);
            // The list moves from its parent into the overlay, and the overlay is appended to that
            // parent as its last child, so strokes over the list reach
            // GestureOverlayViewOnGesturePerformed.
            _containerView = (ViewGroup)_listView.Parent;
            _containerView.RemoveView(_listView);
            _gestureOverlayView.AddView(_listView);

            _containerView.AddView(_gestureOverlayView);
        }

        [Microsoft.Practices.Unity.InjectionMethod]
        public void Initialize(TimeTracker.Core.Interfaces.IDataHandler data, Weltador.Uma.Framework.UI.IUiController uiController, INavigationService navigationService)
        {
            base.Initialize(uiController);

            _data = data;
            _navigationService = navigationService;
            // The day view model is handed over through a global and taken once; clearing the
            // global means a second instance created without a fresh value (a screen the system
            // re-creates) gets null here and closes, so OnStart never runs without a VM.
            _vm = Global.VM;
            Global.VM = null;
            if (_vm == null)
            {
                Finish();
            }
            // Items stay ordered by ascending transaction RowId, e.g. 7, 3, 5 become 3, 5, 7,
            // matching the order LoadData adds them in.
            this.Items.Sort = (x, y) => Comparer<long>.Default.Compare(x.WorkOrderTransaction.RowId, y.WorkOrderTransaction.RowId);
        }

        protected override void OnStart()
        {
            base.OnStart();
            LoadData();
            // Subscribing after the first load and unsubscribing in OnStop means refresh requests
            // reload the list only while the activity is started.
            _vm.OnRequestRefresh += VM_OnRequestRefresh;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _vm.OnRequestRefresh -= VM_OnRequestRefresh;
        }

        private void VM_OnRequestRefresh(object sender, EventArgs e)
        {
            // RunOnUiThread makes the reload run on the UI thread whichever thread raised the
            // request.
            RunOnUiThread(() => { LoadData(); });
        }

        private void LoadData()
        {
            Adapter = new WorkOrderHoursTableViewSource(_metrics) { SummaryDef = SummaryDef };

            ProgressBar.Visibility = ViewStates.Visible;
            using (Items.DeferRefresh())
            {
                Items.Clear();
                foreach (var item in _vm.WorkOrderCodings
                    .OrderBy(i => i.RowId))
                {
                    Items.Add(new WorkOrderHoursSummary(item));
                }
            }
            ProgressBar.Visibility = ViewStates.Gone;
        }

        protected override void OnItemSelected(WorkOrderHoursSummary Item)
        {
            // A row tap hands the form the VM and the tapped coding, so the form opens in edit
            // mode.
            if (Item != null)
            {
                Global.WorkOrderHoursParamGlobal = new TimeTracker.Core.Parameters.WorkOrderHoursParameters(_vm) { WorkOrderCodingRow = Item.WorkOrderTransaction };
                _navigationService.NavigateTo(NavigationLocations.WorkOrderHours);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The plus item is added only when the current day allows editing; its Order of 1 is
            // how OnOptionsItemSelected recognises it.
            if (_vm.Day.EnableDayEditOptions)
            {
                menu.Add(new ActionMenuItem("", null)
                {
                    ShowAsAction = ShowAsAction.Always,
                    Icon = Resource.Drawable.icons8_plus_filled_50,
                    Order = 1
                });
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.Order)
            {
                case 1:
                    // A null WorkOrderCodingRow makes the work order hours form open as a new
                    // entry with the add title.
                    Global.WorkOrderHoursParamGlobal = new TimeTracker.Core.Parameters.WorkOrderHoursParameters(_vm) { WorkOrderCodingRow = null };
                    _navigationService.NavigateTo(NavigationLocations.WorkOrderHours);
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void GestureOverlayViewOnGesturePerformed(object sender, GestureOverlayView.GesturePerformedEventArgs e)
        {
            // Predictions are sorted by score, highest first, and only those above 1.0 kept; with
            // scores 3.2 for swipe_left and 0.8 for swipe_right, only swipe_left remains and is
            // chosen.
            IEnumerable<Prediction> matchingGestures = _gestureLib.Recognize(e.Gesture)
                .OrderByDescending(p => p.Score)
                .Where(p => p.Score > 1.0);

            Prediction selectedGesture = matchingGestures.FirstOrDefault();
            if (selectedGesture is null) return;
            // The names map crosswise: a swipe_right stroke means SwipeDirection.Left, which goes
            // to the previous day, and swipe_left means Right, the next day; other names do
            // nothing.
            switch (selectedGesture.Name)
            {
                case "swipe_right":
                    SwipeToDay(Weltador.Uma.Controls.CalendarControl.SwipeDirection.Left);
                    break;
                case "swipe_left":
                    SwipeToDay(Weltador.Uma.Controls.CalendarControl.SwipeDirection.Right);
                    break;
                default:
                    break;
            }
        }

        private void SwipeToDay(Weltador.Uma.Controls.CalendarControl.SwipeDirection direction)
        {
            // Right asks the parent for the next day, any other direction for the previous one; a
            // null result, no day further that way, leaves everything unchanged.
            var day = direction == Weltador.Uma.Controls.CalendarControl.SwipeDirection.Right
                ? _vm.Parent.GetNextDay(_vm.Day)
                : _vm.Parent.GetPreviousDay(_vm.Day);
            if (day == null)
                return;
            // The day change runs inside the list's swipe transition; the menu is invalidated
            // afterwards because the plus item depends on the new day's EnableDayEditOptions.
            _listView.ActionBehindSwipeTransition(direction, 200, () =>
            {
                _vm.Day = (TimeTracker.Core.TimeTrackerDay)day;
                LoadData();
                InvalidateOptionsMenu();
            });
        }

        protected override void OnDestroy()
        {
            _gestureOverlayView.GesturePerformed -= GestureOverlayViewOnGesturePerformed;
            _gestureOverlayView?.Dispose();
            _gestureLib?.Dispose();
            base.OnDestroy();
        }
    }
}
