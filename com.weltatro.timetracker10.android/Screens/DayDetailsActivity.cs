/*
 * Hosts day details in a ViewPager. OnCreate takes the DayVM left in Global.DayParamsGlobal,
 * clears that slot, and gives the VM to a DayDetailsAdapter that builds pages through the support
 * fragment manager. The pager opens at a fixed start position rather than at page zero, and no
 * navigation menu is shown.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Microsoft.Practices.Unity;
using System;
using com.weltatro.timetracker10.android;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Framework;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Devices;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.UI.Scanners;
using Weltador.Uma.UI.Services;
using TimeTracker.Core;
using TimeTracker.Core.Forms;
using TimeTracker.Localisation;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Weltador.Uma.UI.Controls;

namespace com.weltatro.timetracker10.android.Screens
{
    /// <summary>
    /// DayDetails Screen
    /// </summary>
    [Activity(Label = "DayDetails", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DayDetailsActivity : UmaActivity
    {
        #region Declarations & Constructors
        private DayVM _vm;
        /// <summary>
        /// Page index the pager is set to on open; the DayDetailsAdapter supplies the page for each
        /// index.
        /// </summary>
        private const int _START_POS = 15;

        private DateTime _startDate;
        private DayDetailsAdapter _adapter;
        #endregion Declarations & Constructors
        #region public/protected methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = TimeTracker.Localisation.Resources.DayDetails;

            Resolver.BuildUp(this);
            SetContentView(Resource.Layout.DayDetailsActivity);

            // The parameter is consumed once and then cleared, so the screen opens only if a
            // caller set it just before. A recreated activity finds null here and closes.
            if (Global.DayParamsGlobal == null)
            {
                Finish();
                return;
            }
            // Single is the DayVM the caller put into the parameter object.
            _vm = Global.DayParamsGlobal.Single;
            Global.DayParamsGlobal = null;

            // The support fragment manager is passed because DayDetails is a support-library
            // Fragment.
            _adapter = new DayDetailsAdapter(this.SupportFragmentManager, _vm);

            _startDate = _vm.Day;
            // The using block disposes only the managed ViewPager reference once the adapter and
            // position are set; the view itself stays in the layout.
            using (var viewPager = (ViewPager)FindViewById(Resource.Id.pager))
            {
                viewPager.Adapter = _adapter;
                viewPager.CurrentItem = _START_POS;
            }
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }
        #endregion public/protected methods
    }
}
