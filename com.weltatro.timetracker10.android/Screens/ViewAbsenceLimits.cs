/*
 * Shows the absence limits of a calendar view model as a table. OnCreate takes the
 * TimeTrackerCalendarVM from Global.AbsenceLimitGlobal, subscribes to its refresh request through
 * the VM property, and builds the table into the master layout. Whenever the VM requests a
 * refresh, the old table is removed and disposed and a new one is built from the current limits;
 * both paths hold the same lock. OnDestroy sets VM to null, which unsubscribes the handler.
 */
using System;
using Android.App;
using Android.Views;
using com.weltatro.timetracker10.android.Controls.TableLists;
using com.weltatro.timetracker10.android.Screens;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using TimeTracker.Core;
using TimeTracker.Core.VMs;
using TimeTracker.Localisation;
using Android.Widget;
using Android.OS;
namespace com.weltatro.timetracker10.android.Screens
{
    [Activity(Label = "ViewAbsenceLimits")]
    public class ViewAbsenceLimits : UmaActivity
    {
        #region Declarations & Constructors
        #region injected services
        private INavigationService _navigationService;
        #endregion injected services 

        /// <summary>
        /// Guards _limitsView, so building the first table and rebuilding it on a refresh never
        /// interleave.
        /// </summary>
        private object _lockObject = new object();

        private LinearLayout _mainLayout;
        private AbsenceLimitsTable _limitsView;
        private TimeTrackerCalendarVM _vm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = TimeTracker.Localisation.Resources.AbsenceLimits;
            SetContentView(Resource.Layout.ViewAbsenceLimitsActivity);

            // child layouts to insert
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.dayDetailsMasterLayout);

            // VM is assigned through the property so the refresh handler gets subscribed. This
            // must happen before Initialize, which reads VM.Data. A screen the system re-creates
            // after the process was killed finds no calendar and closes.
            VM = Global.AbsenceLimitGlobal;
            if (VM == null)
            {
                Finish();
                return;
            }
            Initialize();

            // Resolver will construct the UI's layout and fill in the dependencies according to the attribute
            Resolver.BuildUp(this);
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }

        TimeTrackerCalendarVM VM
        {
            get
            {
                return _vm;
            }

            set
            {
                // The old VM is unsubscribed first, so replacing or clearing the VM never leaves
                // this handler on it.
                if (VM != null)
                {
                    VM.OnRequestRefresh -= HandleDataChange;
                }
                _vm = value;
                if (VM != null)
                {
                    VM.OnRequestRefresh += HandleDataChange;
                }
            }
        }
        #endregion Declarations & Constructors
        #region methods

        [InjectionMethod]
        public void Initialize(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// The calendar view model outlives the screen, so the refresh handler hooked in OnCreate
        /// is removed here.
        /// </summary>
        protected override void OnDestroy()
        {
            VM = null;
            base.OnDestroy();
        }

		#endregion methods

		#region private methods
		private void Initialize()
        {
            lock (_lockObject)
            {
                // Builds only when no table exists yet; a second call leaves the current table in
                // place.
                if (_limitsView == null)
                {
                    _limitsView = new AbsenceLimitsTable(this, new AbsenceLimitsTableListVM(VM.Data.AbsenceLimits));

                    _limitsView.LayoutParameters = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    _mainLayout.AddView(_limitsView);
                }
            }
        }

        /// <summary>
        /// Unlike Initialize, this always replaces the table, reading VM.Data.AbsenceLimits again
        /// so the new table shows the refreshed data.
        /// </summary>
        private void HandleDataChange(object sender, EventArgs e)
        {
            lock (_lockObject)
            {
                RemoveLimitsView();

                _limitsView = new AbsenceLimitsTable(this, new AbsenceLimitsTableListVM(VM.Data.AbsenceLimits));

                _limitsView.LayoutParameters = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                _mainLayout.AddView(_limitsView);
            }
        }
        private void RemoveLimitsView()
        {
            if (_limitsView != null)
            {
                // The table is taken out of the layout before its children are cleared and it is
                // disposed; the field is then nulled so a later Initialize would build a new one.
                _mainLayout.RemoveView(_limitsView);
                _limitsView.RemoveAllViews();
                _limitsView.Dispose();
                _limitsView = null;
            }
        }
        #endregion private methods
    }
}
