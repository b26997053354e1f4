/*
 * Shows the absence requests of one day view model as a list with a status badge on each row, and
 * opens the absence request screen for a new or a tapped request. The view model arrives through
 * Global.VM. OnCreate calls Resolver.BuildUp, which runs the injection method Initialize. OnStart
 * then loads the rows and subscribes to the view model's refresh event, and OnStop removes that
 * subscription again. Each load replaces the adapter and rebuilds Items from HolidayRequests, and
 * navigation hands its parameters over through Global.AbsenceRequestParamGlobal.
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
using com.weltatro.timetracker10.android.Controls.StatusLable;
using Weltador.Uma.Controls.Calendar.Android;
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
using MenuItem = Weltador.Uma.UI.Controls.MenuItem;

namespace com.weltatro.timetracker10.android.Screens.SummaryList
{
    [Activity(Label = "AbsenceRequestList")]
    public class AbsenceRequestList : SummaryListActivity<AbsenceRequestSummary>
    {
        private IDataHandler _data;
        private IUiController _uiController;
        private INavigationService _navigationService;
        
        /// <summary>
        /// Day view model taken from Global.VM in Initialize; LoadData reads its HolidayRequests,
        /// and OnStart and OnStop attach and detach its refresh event.
        /// </summary>
        TimeTracker.Core.DayVM _vm;
        private DisplayMetrics _metrics;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = TimeTracker.Localisation.Resources.FormTitleAbsenceRequests;
            _metrics = this.Resources.DisplayMetrics;

            // BuildUp invokes the Unity injection method Initialize, so the services and _vm are
            // set before OnStart uses them.
            Weltador.Uma.Framework.Resolver.BuildUp(this);
        }

        public override bool ShowNavigationMenu
        {
            get { return false; }
        }

        /// <summary>
        /// Resolver.BuildUp calls this through the InjectionMethod attribute; it hides the base
        /// Initialize and forwards uiController with null as the second argument. The sort comparer
        /// puts a later DateFrom first, because multiplying the default comparison by -1 reverses
        /// it. A request with no DateFrom, which the default comparer ranks lowest, therefore ends
        /// up last.
        /// </summary>
        [Microsoft.Practices.Unity.InjectionMethod]
        public new void Initialize(IDataHandler data, IUiController uiController, INavigationService navigationService)
        {
            base.Initialize(uiController, null);
            _data = data;
            _uiController = uiController;
            _navigationService = navigationService;
            _vm = Global.VM;
            // Takes the day view model handed over through Global.VM and clears the slot, so a
            // later screen cannot pick up the same instance by mistake. A screen the system
            // re-creates finds the slot empty and closes, so OnStart never runs without a VM.
            Global.VM = null;
            if (_vm == null)
            {
                Finish();
            }

            //Set the default sorting
            Items.Sort = (x, y) => -1 * Comparer<DateTime?>.Default.Compare(x.HolidayRequestTransaction.DateFrom, y.HolidayRequestTransaction.DateFrom);
        }

        protected override void OnStart()
        {
            base.OnStart();
            LoadData();

            // Subscribed after the first load and removed in OnStop, so a stopped screen does not
            // reload; each OnStart adds the handler once to match the one removal.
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
            Adapter = new AbsenceRequestTableViewSource(_metrics) { SummaryDef = SummaryDef };

            // Clearing and refilling happen inside the DeferRefresh scope that ends with the using
            // block; the list is rebuilt from scratch with requests added in RowId order, and an
            // empty HolidayRequests leaves it empty.
            using (Items.DeferRefresh())
            {
                Items.Clear();

                ProgressBar.Visibility = ViewStates.Visible;
                foreach (var holidayRequest in _vm.HolidayRequests.OrderBy(i => i.RowId))
                {
                    Items.Add(new AbsenceRequestSummary(holidayRequest));
                }
                ProgressBar.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Builds each row from a recycled or new SummaryPanelContainer whose trailing view holds a
        /// StatusLables badge.
        /// </summary>
        private class AbsenceRequestTableViewSource : SummaryListAdapter<AbsenceRequestSummary>
        {
            private DisplayMetrics _metrics;

            public AbsenceRequestTableViewSource(DisplayMetrics metrics)
            {
                _metrics = metrics;
            }

            public override View GetItemView(AbsenceRequestSummary item, View convertView, ViewGroup parent, int itemPosition)
            {
                SummaryPanelContainer container = convertView as SummaryPanelContainer;
                if (container == null)
                    container = new SummaryPanelContainer(parent.Context);

                // The trailing badge is created only once per container; a recycled container
                // keeps it, so only the values below change.
                ContentView contentView = container.TrailingView as ContentView;
                if (contentView == null)
                {
                    contentView = new ContentView(parent.Context);
                    var content = new StatusLables(parent.Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent)
                    };
                    content.SetPadding(0, 0, 10, 0);
                    content.SetGravity(GravityFlags.Center);
                    contentView.Content = content;
                    container.TrailingView = contentView;
                }
                // Every value is set again on each call because a recycled container may have
                // shown another request; the badge colour and text come from the item's
                // AbsenceStatus.
                container.SummaryPanel.DataContext = item;
                container.SummaryPanel.SummaryDef = SummaryDef;

                ((StatusLables)contentView.Content).StatusBackgroundColor = item.AbsenceStatus.Color.AsDroidColor();
                ((StatusLables)contentView.Content).StatusText = item.AbsenceStatus.Icon;
                container.Invalidate();

                return container;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Order 1 marks the add action, and OnOptionsItemSelected identifies it by this Order
            // because its title is empty.
            menu.Add(new ActionMenuItem("", null) { ShowAsAction = ShowAsAction.Always, Icon = Resource.Drawable.ic_add, Order = 1});
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.Order)
            {
                case 1:
                    // The add action passes parameters with only VM set, so no existing
                    // HolidayRequestLine goes to the absence request screen.
                    Global.AbsenceRequestParamGlobal = new AbsenceRequestParameters
                        {
                            VM = _vm,
                        };
                    _navigationService.NavigateTo(NavigationLocations.AbsenceRequest);
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnItemSelected(AbsenceRequestSummary item)
        {
            if (item != null)
            {
                // Same hand-over as the add action, but carrying the tapped request's transaction;
                // the global is set before NavigateTo so it is in place when navigation happens.
                Global.AbsenceRequestParamGlobal = new AbsenceRequestParameters
                    {
                        HolidayRequestLine = item.HolidayRequestTransaction,
                        VM = _vm,
                    };
                _navigationService.NavigateTo(NavigationLocations.AbsenceRequest);
            }
        }
    }
}
