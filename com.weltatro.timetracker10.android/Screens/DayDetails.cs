/*
 * Shows one day's details inside a fragment by placing a TimeTrackerDayDetails control in the
 * inflated layout and wiring that control's commands back to this fragment. OnCreateView injects
 * services, inflates the layout and builds the control. OnResume runs the same InitializeUi, which
 * then only refreshes the existing control, first pointing it at the fragment's DayVM if the day
 * differs. Each command handler stores its argument, or the DayVM, in a Global slot and then
 * navigates, so the opened screen finds its input there. Dispose detaches the VM from the control
 * before the views are disposed.
 */
using com.weltatro.timetracker10.android.Controls.Calender;
using Weltador.Uma.Framework;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using TimeTracker.Core;
using TimeTracker.Core.Parameters;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Screens
{
    public class DayDetails : Fragment
    {
        #region declarations

        #region UI elements

        LinearLayout _mainLayout;
        TimeTrackerDayDetails _dayDetails;

        View _view;

        #endregion UI elements

        #region injected services
        INavigationService _navigationService;

        #endregion injected services

        /// <summary>
        /// Starts as an empty array so it is never null before the control supplies its own list.
        /// </summary>
        IEnumerable<int> _openHeaderIds = new int[0];
        #endregion

        #region public methods

        /// <summary>
        /// The system recreates a fragment through its parameterless constructor.
        /// </summary>
        public DayDetails()
        {
        }

        /// <summary>
        /// The DayVM is kept only in a field, so a fragment recreated by the system through the
        /// parameterless constructor has no VM.
        /// </summary>
        public DayDetails(DayVM vm)
        {
            VM = vm;
        }

        public static DayDetails NewInstance(DayVM vm)
        {
            return new DayDetails(vm);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // BuildUp runs the [InjectionMethod] Initialize, so _navigationService is set before
            // the control exists and before any of its commands can fire.
            Resolver.BuildUp(this);
            _view = inflater.Inflate(Resource.Layout.DayDetailsLayout, container, false);
            // A new layout gets its own control; the one built for an earlier view went with it.
            _dayDetails = null;
            InitializeUi(_view);
            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            InitializeUi(_view);
        }

        DayVM VM { get; set; }

        #endregion public methods
        #region private methods

        /// <summary>
        /// Called by Resolver.BuildUp in OnCreateView, not directly by app code.
        /// </summary>
        [InjectionMethod]
        public void Initialize(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Checked because Dispose can run on a fragment whose view was never created.
            if (_dayDetails != null)
            {
                _dayDetails.VM = null;
            }
            VM = null;
            _dayDetails?.Dispose();
            _view?.Dispose();
            _mainLayout?.Dispose();
        }

        void InitializeUi(View view)
        {
            // The first call after OnCreateView builds the control; the OnResume call that
            // follows, and every later one, takes this branch and only refreshes it.
            if (_dayDetails != null)
            {
                // Comparing days decides whether the control's DayDetailVM must be pointed at this
                // fragment's DayVM before the refresh.
                if (_dayDetails.VM.DayVm.Day != VM.Day)
                {
                    _dayDetails.VM.DayVm = VM;
                }
                _dayDetails.Refresh();
            }
            else
            {
                _mainLayout = (LinearLayout)view.FindViewById(Resource.Id.dayDetailsMasterLayout);
                _dayDetails = new TimeTrackerDayDetails(view.Context, new DayDetailVM { DayVm = VM })
                {
                    VM = new DayDetailVM { DayVm = VM },
                    ClockingCommand = Command.FromMethod<ClockingParameters>(HandleClockings),
                    WageCodeHoursCommand = Command.FromMethod<TimeTracker.Data.TimePersDiaryResultRow>(EditWageHours),
                    NotesCommand = Command.FromMethod<TimeTracker.Data.TimeRegNotesRow>(EditNotes),
                    ConfirmCommand = Command.FromMethod(ConfirmationChange),
                    ProjectHoursCommand = Command.FromMethod(RequestProjectHours),
                    WorkOrderHoursCommand = Command.FromMethod(RequestWorkOrderHours),
                    Orientation = Android.Widget.Orientation.Vertical,
                    LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.MatchParent, Android.Widget.LinearLayout.LayoutParams.MatchParent)
                };

                // The control fills the master layout, matching the MatchParent layout parameters
                // set above.
                _mainLayout.AddView(_dayDetails);
                // The control's open header ids are kept in the field and handed back to
                // RestoreHeaders.
                _openHeaderIds = _dayDetails.OpenHeaderIds;
                _dayDetails.RestoreHeaders(_openHeaderIds);
            }
        }

        public void EditWageHours(TimeTracker.Data.TimePersDiaryResultRow wageHoursLine)
        {
            // WageCodeHours reads this slot when its services are injected and closes if it finds
            // null, so the slot is set before NavigateTo.
            Global.WageCodeHoursParamGlobal = new WageCodeHoursParameters(this.VM) { WageHoursLine = wageHoursLine };
            _navigationService.NavigateTo(NavigationLocations.WageCodeHours);
        }

        public void EditNotes(TimeTracker.Data.TimeRegNotesRow note)
        {
            // TimeRegNotes takes this slot and clears it on injection; if it finds null it closes.
            Global.NotesParamGlobal = new NotesParameters(this.VM) { Note = note };
            _navigationService.NavigateTo(NavigationLocations.TimeRegNotes);
        }


        public void HandleClockings(ClockingParameters parameters)
        {
            // The parameters built by the control reach the Clockings screen only through this
            // slot.
            Global.ClockingParamGlobal = parameters;
            _navigationService.NavigateTo(NavigationLocations.Clockings);
        }

        private void RequestProjectHours()
        {
            // The list screens get the whole DayVM through the shared Global.VM slot rather than
            // through a parameter object.
            Global.VM = VM;
            _navigationService.NavigateTo(NavigationLocations.ProjectHoursList);

        }

        private void RequestWorkOrderHours()
        {
            Global.VM = VM;
            _navigationService.NavigateTo(NavigationLocations.WorkOrderHoursList);
        }

        void ConfirmationChange()
        {
            // The VM flips its confirmation first, and only then is the control told to change its
            // confirm button.
            VM.ReverseConfirmation();
            _dayDetails.ConfirmButtonChange();
        }

        #endregion private methods
    }
}
