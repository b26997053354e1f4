/*
 * Hosts the home screen: a calendar on the upper 55% of the screen, a day-summary list below it,
 * and an action-bar button that opens a popup menu of day and absence actions. Services arrive
 * through Initialize when OnCreate calls Resolver.BuildUp. OnCreate then builds the calendar,
 * whose initialization callback wires the month, sync and tap events. Selection changes, month
 * changes and each OnResume push the calendar view model's DaySummaries into the summary view.
 * Every navigation first stores its parameters in a static Global slot and then calls the
 * navigation service, so the target screen reads them from there. OnDestroy unhooks these handlers
 * and disposes the views.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gestures;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using Weltador.Uma.UI.Observables;
using Weltador.Uma.Utility;
using Weltador.Uma.Services;
using Weltador.Uma.UI.Services;
using Weltador.Uma.UI;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Activities;
using Microsoft.Practices.Unity;
using TimeTracker.Data;
using TimeTracker.Core;
using Weltador.Uma.Data;
using Weltador.Uma.Framework.Data;
using Weltador.Uma.UI.Controls;
using TimeTracker.Core.Data;
using Prism.Events;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Parameters;
using TimeTracker.Localisation;
using Android.Views.Animations;
using Java.Lang;
using Android.Media;
using System.IO;
using com.weltatro.timetracker10.android.Controls;
using com.weltatro.timetracker10.android.Screens;
using AlertDialog = Android.App.AlertDialog;
using Strings = TimeTracker.Localisation.Resources;



namespace com.weltatro.timetracker10.android
{
    /// <summary>
    /// Orientation is fixed to portrait, and the calendar and summary sizes are computed once in
    /// OnCreate from the screen metrics.
    /// </summary>
    [Activity(Icon = "@drawable/Icon", ScreenOrientation = ScreenOrientation.Portrait, HardwareAccelerated = true)]
    public class MainActivity : UmaActivity
    {
        #region Members

        private LinearLayout _popLayout;
        private ActionMenuItem _speedContextMenu;
        private PopupMenu popUpMenu;
        /// <summary>
        /// Collects the confirm and remove-confirmation items of the current popup. It is emptied
        /// on each rebuild and set to null in OnDestroy.
        /// </summary>
        private List<ActionMenuItem> _menuItemList = new List<ActionMenuItem>();
        private LinearLayout _mainLayout;
        private GestureLibrary _gestureLib;
        private TimeTrackerCalender _calendar;
        private DaysSummaryView _daysSummaries;
        private DisplayMetrics _metrics;
        private int _screen_width, _screen_height;
        private bool _isMonthView = true;
        private INavigationService _navigationService;
        private IDataHandler _dataHandler;
        private IEventAggregator _eventAggregator;
        private IAppsDataContextProvider _db;

        #endregion

        #region Init

        /// <summary>
        /// Unity calls this through the InjectionMethod attribute when OnCreate runs
        /// Resolver.BuildUp. The service fields stay null until then, so nothing that uses them may
        /// run earlier.
        /// </summary>
        [InjectionMethod]
        public void Initialize(INavigationService navigationService, IDataHandler dataHandler, IEventAggregator eventAggregator,
            IAppsDataContextProvider db)
        {
            _navigationService = navigationService;
            _dataHandler = dataHandler;
            _eventAggregator = eventAggregator;
            _db = db;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = Strings.Home;
            SetContentView(Resource.Layout.Home);
            // The single action-bar entry. Each tap rebuilds the popup from the current calendar
            // state before showing it, so the items match the latest selection and data.
            _speedContextMenu = new ActionMenuItem("", null)
            {
                ShowAsAction = ShowAsAction.Always,
                Icon = Resource.Drawable.contextmenu_icon,
                Order = 1,
                OnSelected = (item, platformMenuItem) =>
                {
                    SetUpTopNavigationMenu();
                    popUpMenu.Show();
                }
            };
            AddActionMenuItem(_speedContextMenu);
            // Injects the services before the calendar below is given _dataHandler and
            // _eventAggregator. Moving this call later would hand the calendar null services.
            Resolver.BuildUp(this);
            _metrics = Resources.DisplayMetrics;
            _screen_width = _metrics.WidthPixels;
            _screen_height = _metrics.HeightPixels;
            _popLayout = FindViewById<LinearLayout>(Resource.Id.pop_layout);
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.main_layout);
            _gestureLib = GestureLibraries.FromRawResource(this, Resource.Raw.gestures);
            // If the gesture library cannot be loaded, the activity asks to be finished.
            if (!_gestureLib.Load())
            {
                Finish();
            }
            // The calendar gets 55% of the screen height and the summary view the other 45%. On a
            // 2000-pixel-high screen that is 1100 and 900 pixels, truncated by the int casts.
            _calendar = new TimeTrackerCalender(this, _screen_width, (int)(_screen_height * 0.55))
            {
                DataHandler = _dataHandler,
                EventAggregator = _eventAggregator
            };
            _calendar.GestureLib = _gestureLib;
            _daysSummaries = new DaysSummaryView(this)
            {
                LayoutParameters = new LinearLayout.LayoutParams(_screen_width, (int)(_screen_height * 0.45)),
                ProjectHoursCommand = Command.FromMethod(RequestProjectHours),
                WorkOrderHoursCommand = Command.FromMethod(RequestWorkOrderHours)
            };
            InitializeCalendar();
            // Subscribed after InitializeCalendar because that call replaces CalendarDefinition. A
            // handler attached earlier would listen to the discarded definition.
            _calendar.CalendarDefinition.PropertyChanged += CalendarDefinition_PropertyChanged;
            _daysSummaries.DaySummaries = _calendar.VM.DaySummaries;
            _mainLayout.AddView(_calendar);
            _mainLayout.AddView(_daysSummaries);
            // Without data the menu button is disabled and a configuration error dialog is shown.
            _speedContextMenu.Enabled = _calendar.VM.Data.HasData;
            if (!_calendar.VM.Data.HasData)
            {
                ShowConfigurationError();
            }
        }
        /// <summary>
        /// Builds a fresh PopupMenu on every tap, after releasing the one the previous tap built
        /// and clearing _menuItemList. OnDestroy detaches the last menu.
        /// </summary>
        private void SetUpTopNavigationMenu()
        {
            if (_calendar.VM.Data.HasData)
            {
                if (popUpMenu != null)
                {
                    popUpMenu.MenuItemClick -= PopUpMenu_MenuItemClick;
                    popUpMenu.Dispose();
                }
                // Only the confirmation items are tracked in this list, emptied here for the new
                // menu.
                _menuItemList.Clear();
                // Versions after Lollipop use the constructor that takes gravity and style
                // arguments, anchoring the menu to the right of _popLayout. Older versions use the
                // plain anchor constructor.
                if (Build.VERSION.SdkInt > BuildVersionCodes.Lollipop)
                {
                    popUpMenu = new PopupMenu(this, _popLayout, GravityFlags.Right, 2130903282, 82);
                }
                else
                {
                    popUpMenu = new PopupMenu(this, _popLayout);
                }
                // Reads the popup's private mPopup field and calls its setForceShowIcon(true) so
                // item icons are drawn in the list. This depends on those Java member names
                // existing.
                Java.Lang.Reflect.Field mFieldPopup = popUpMenu.Class.GetDeclaredField("mPopup");
                mFieldPopup.Accessible = true;
                Java.Lang.Object mPopup = mFieldPopup.Get(popUpMenu);
                Java.Lang.Reflect.Method mMethodSetForceIcons = mPopup.Class.GetDeclaredMethod("setForceShowIcon", Java.Lang.Boolean.Type);
                mMethodSetForceIcons.Invoke(mPopup, true);
                // Day details and balances need exactly one selected day that is visible in the
                // UI, since both act on _calendar.SelectedDay.
                if (_calendar != null && _calendar.SelectedDays.Count() == 1 && _calendar.SelectedDay.IsVisibleInUi)
                {
                    ActionMenuItem viewDay = new ActionMenuItem(Strings.HomeMenuDayDetails, null)
                    {
                        ShowAsAction = ShowAsAction.CollapseActionView,
                        Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_content_paste_white_48dp,
                        Order = 1,
                        GroupId = 1,
                        Text = Strings.HomeMenuDayDetails,
                        ShouldTint = true,
                        Enabled = true
                    };
                    popUpMenu.Menu.Add(viewDay);
                    // Balances appear only when the time-balances parameter is on, and only
                    // alongside day details.
                    if (TimeTracker.Core.Data.AppParameterExtensions.IsTimeBalancesEnabled)
                    {
                        ActionMenuItem viewBalance = new ActionMenuItem(Strings.HomeMenuViewBalances, null)
                        {
                            ShowAsAction = ShowAsAction.CollapseActionView,
                            Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_view_headline_white_48dp,
                            Order = 2,
                            GroupId = 2,
                            Text = Strings.HomeMenuViewBalances,
                            ShouldTint = true,
                            Enabled = true
                        };
                        popUpMenu.Menu.Add(viewBalance);
                    }
                }
                // Absence registration appears when any loaded day has schedule data. It stays
                // disabled while the view model forbids editing clocking rows.
                if (_calendar.VM.DaySummaries.Any(i => i.HasScheduleData))
                {
                    ActionMenuItem registerAbsence = new ActionMenuItem(Strings.HomeMenuRegisterAbsence, null)
                    {
                        ShowAsAction = ShowAsAction.CollapseActionView,
                        Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_hotel_white_48dp,
                        Order = 3,
                        GroupId = 3,
                        Text = Strings.HomeMenuRegisterAbsence,
                        ShouldTint = true,
                        Enabled = _calendar.VM.CanEditRecordType(typeof(TimePersDiaryClockingRow))
                    };
                    popUpMenu.Menu.Add(registerAbsence);
                }
                // Absence requests depend only on the app parameter, not on the selection. The
                // item is disabled while holiday request rows cannot be edited.
                if (AppParameterExtensions.IsAbsenceRequestsEnabled)
                {
                    ActionMenuItem absence = new ActionMenuItem(Strings.HomeMenuAbsenceRequests, null)
                    {
                        ShowAsAction = ShowAsAction.CollapseActionView,
                        Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_motorcycle_white_48dp,
                        Order = 4,
                        GroupId = 4,
                        Text = Strings.HomeMenuAbsenceRequests,
                        ShouldTint = true,
                        Enabled = _calendar.VM.CanEditRecordType(typeof(HolidayRequestRow))
                    };
                    popUpMenu.Menu.Add(absence);
                }
                // Absence limits need both the parameter and at least one loaded limit.
                if (TimeTracker.Core.Data.AppParameterExtensions.IsAbsenceLimitsEnabled && _calendar.VM.Data.AbsenceLimits.HasAny())
                {
                    ActionMenuItem viewabsencelimit = new ActionMenuItem(Strings.HomeMenuAbsenceLimits, null)
                    {
                        ShowAsAction = ShowAsAction.CollapseActionView,
                        Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_rowing_white_48dp,
                        Order = 5,
                        GroupId = 5,
                        Text = Strings.HomeMenuAbsenceLimits,
                        ShouldTint = true,
                        Enabled = true
                    };
                    popUpMenu.Menu.Add(viewabsencelimit);
                }
                // Confirmation items need at least one day with confirmation options. Confirm and
                // remove are then added independently, so both, one or neither may appear, each
                // disabled while the sync state is ReadOnly.
                if (_calendar.VM.DaySummaries.Any(i => i.Day.EnableConfirmationOptions))
                {
                    if (_calendar.VM.DaySummaries.Any(i => i.CanConfirm))
                    {
                        ActionMenuItem confirm = new ActionMenuItem(Strings.HomeMenuConfirm, null)
                        {
                            ShowAsAction = ShowAsAction.CollapseActionView,
                            Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_star_white_48dp,
                            Order = 6,
                            Text = Strings.HomeMenuConfirm,
                            GroupId = 6,
                            Enabled = _calendar.VM.SyncState != SynchronizationState.ReadOnly,
                            ShouldTint = true
                        };
                        _menuItemList.Add(confirm);
                        popUpMenu.Menu.Add(confirm);
                    }
                    if (_calendar.VM.DaySummaries.Any(i => i.CanUnConfirm))
                    {
                        ActionMenuItem noConfirm = new ActionMenuItem(Strings.HomeMenuRemoveConfirmation, null)
                        {
                            ShowAsAction = ShowAsAction.CollapseActionView,
                            Icon = Build.VERSION.SdkInt > BuildVersionCodes.OMr1 ? 0 : Resource.Drawable.ic_report_white_48dp,
                            Order = 7,
                            GroupId = 7,
                            Text = Strings.HomeMenuRemoveConfirmation,
                            Enabled = _calendar.VM.SyncState != SynchronizationState.ReadOnly,
                            ShouldTint = true
                        };
                        _menuItemList.Add(noConfirm);
                        popUpMenu.Menu.Add(noConfirm);
                    }
                }
                // The handler is attached after all items exist. The removal from the previous
                // menu above keeps one handler on one live menu.
                popUpMenu.MenuItemClick += PopUpMenu_MenuItemClick;
            }
        }
        void PopUpMenu_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            // The GroupId values 1 to 7 set on the items above pick the action, so a changed
            // GroupId there needs the matching case here. Any other group is ignored.
            switch (e.Item.GroupId)
            {
                case 1:
                    // Uses the single selected day that was checked when the menu was built.
                    RequestViewDay(_calendar.SelectedDay);
                    break;
                case 2:
                    RequestViewBalances(_calendar.SelectedDay);
                    break;
                case 3:
                    RegisterAbsence();
                    break;
                case 4:
                    RequestAbsence();
                    break;
                case 5:
                    RequestAbsenceLimits();
                    break;
                case 6:
                    // Confirm and unconfirm act on the view model's selected days as a whole.
                    _calendar.VM.ConfirmSelectedDays();
                    break;
                case 7:
                    _calendar.VM.UnConfirmSelectedDays();
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Even if UMA does not listen to navigation events during the session(startEventListening)
        /// NavigateTo can still get called when starting the activity.
        /// </summary>
        public void OnNavigateTo(object navParam)
        {
        }
        private void CalendarDefinition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to SelectedDays refreshes the summaries; other property changes are
            // ignored.
            if (e.PropertyName == "SelectedDays")
            {
                RefreshContent();
            }
        }
        private void UpdateDaySummaries()
        {
            _daysSummaries.DaySummaries = _calendar.VM.DaySummaries;
        }
        #endregion

        #region Command handlers
        private void RequestViewDay(CalendarDay day)
        {
            // Builds the day's view model from the calendar view model and wraps it in
            // DayParameters. It is stored in Global before navigating so the details screen finds
            // it when it starts.
            DayVM dayVM = _calendar.VM.GetProjectHoursVm((TimeTrackerDay)day);
            DayParameters dayParams = new DayParameters(dayVM);
            Global.DayParamsGlobal = dayParams;
            _navigationService.NavigateTo(NavigationLocations.DayDetails);
        }
        private void RequestViewBalances(CalendarDay day)
        {
            Global.VMDaybalances = _calendar.VM.GetProjectHoursVm((TimeTrackerDay)day);
            _navigationService.NavigateTo(NavigationLocations.DayBalances);
        }

        private void RequestProjectHours()
        {
            // The project-hours and work-order lists both receive the first day summary, so
            // DaySummaries must hold at least one entry for First to succeed.
            Global.VM = _calendar.VM.DaySummaries.First();
            _navigationService.NavigateTo(NavigationLocations.ProjectHoursList);
        }
        private void RequestWorkOrderHours()
        {
            Global.VM = _calendar.VM.DaySummaries.First();
            _navigationService.NavigateTo(NavigationLocations.WorkOrderHoursList);
        }
        private void RegisterAbsence()
        {
            // The clocking screen receives all current day summaries and opens in absence mode.
            ClockingParameters clockingSettings = new ClockingParameters(_calendar.VM.DaySummaries);
            clockingSettings.Type = ClockingParameters.ClockingType.Absence;
            Global.ClockingParamGlobal = clockingSettings;
            _navigationService.NavigateTo(NavigationLocations.Clockings);

        }
        private void RequestAbsenceLimits()
        {
            // The absence-limits screen gets the whole calendar view model rather than a single
            // day.
            Global.AbsenceLimitGlobal = _calendar.VM;
            _navigationService.NavigateTo(NavigationLocations.ViewAbsenceLimits);
        }
        private void RequestAbsence()
        {
            // The request list gets a fresh DayVM for the current system date, with the calendar
            // view model as Parent. Unlike calendar start-up, the TryMe date is not used here.
            Global.VM = new DayVM()
            {
                Day = new TimeTrackerDay(_calendar.CalendarDefinition, DateTime.Now),
                Parent = _calendar.VM
            };
            _navigationService.NavigateTo(NavigationLocations.AbsenceRequestList);
        }
        #endregion

        #region Init and Exit

        private void InitializeCalendar()
        {
            // The calendar range and first weekday come from app parameters. The OnInitialized
            // handler is attached before Initialize so an event raised during that call still
            // reaches it.
            _calendar.CalendarDefinition = new TimeTrackerCalendarDefinition(AppParameterExtensions.CalendarStartDate, AppParameterExtensions.CalendarEndDate, AppParameterExtensions.CalendarStartDayOfWeek);
            _calendar.VM.OnInitialized += HandleCalendarInitialized;
            _calendar.Initialize();
            RegisterTransitionEditors();
        }
        private void HandleCalendarInitialized(object sender, EventArgs e)
        {
            // Detaches itself first, so the wiring below runs once per initialization.
            _calendar.VM.OnInitialized -= HandleCalendarInitialized;
            // Tapping a day in the calendar opens its day details.
            _calendar.Command = Command.FromMethod<CalendarDay>(RequestViewDay);
            _calendar.VM.OnSelectedMonthChanged += HandleMonthChange;
            _calendar.VM.OnRequestSyncScreen += HandleRequestSync;
            // The view model gets a new data context from the provider on each initialization.
            _calendar.VM.DataContext = _db.CreateDataContext();
            // The start date is the TryMe date in TryMe mode. Otherwise it is now, if the calendar
            // range contains it, or else the calendar's first day. For example, a range that ended
            // before today opens on that range's first day.
            var today = ApplicationData.Instance.InTryMeMode ? ApplicationData.Instance.TryMeDateNow : _calendar.CalendarDefinition.Contains(DateTime.Now) ? DateTime.Now : (DateTime)_calendar.CalendarDefinition.AllDays.First();
            // The month is selected before the day, so the day is chosen within the displayed
            // month.
            _calendar.SelectMonth(today);
            _calendar.SelectDay(today);

        }
        private void HandleMonthChange(object sender, EventArgs e)
        {
            RefreshContent();
        }

        private void HandleRequestSync(object sender, EventArgs e)
        {
            _navigationService.NavigateTo<SyncMonitor>();
        }


        #endregion

        #region Save and Restore data

        protected override void OnDestroy()
        {
            // Handlers are removed before the objects below are disposed, so no event reaches a
            // disposed view or a nulled service.
            if (_calendar.VM != null)
            {
                _calendar.VM.OnSelectedMonthChanged -= HandleMonthChange;
                _calendar.VM.OnRequestSyncScreen -= HandleRequestSync;
                _calendar.VM.OnInitialized -= HandleCalendarInitialized;
            }
            if (_calendar.CalendarDefinition != null)
            {
                _calendar.CalendarDefinition.PropertyChanged -= CalendarDefinition_PropertyChanged;
                // Clearing the definition after unsubscribing drops the calendar's link to it.
                _calendar.CalendarDefinition = null;
            }

            // Releases the last popup built by SetUpTopNavigationMenu together with its click
            // handler.
            if (popUpMenu != null)
            {
                popUpMenu.MenuItemClick -= PopUpMenu_MenuItemClick;
                popUpMenu.Dispose();
            }
            _popLayout?.Dispose();
            _speedContextMenu = null;
            _menuItemList = null;
            _mainLayout?.Dispose();
            _gestureLib?.Dispose();
            _calendar?.Dispose();
            _daysSummaries?.Dispose();
            _metrics?.Dispose();
            _navigationService = null;
            _dataHandler = null;
            _eventAggregator = null;
            _db = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Only forwards to the base class; the activity's own objects are released in OnDestroy.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// async void: the calendar is enabled while UpdateCalendar runs and then left enabled only
        /// if data exists. Code after the await runs later, possibly after the activity was paused
        /// again; once the activity is destroyed it stops there.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();
            _calendar.Enabled = true;
            await _calendar.VM.UpdateCalendar();
            if (IsDestroyed)
            {
                return;
            }
            _calendar.Enabled = _calendar.VM.Data.HasData;
            _calendar?.Refresh();
            RefreshContent();
        }


        #endregion

        private void RefreshContent()
        {
            UpdateDaySummaries();
        }

        /// <summary>
        /// Maps each of five record types to the editor command that opens its form.
        /// TransitionEditMapper is initialized with the calendar view model before any action is
        /// registered.
        /// </summary>
        private void RegisterTransitionEditors()
        {
            TransitionEditMapper.Initialize(_calendar.VM);
            TransitionEditMapper.RegisterAction(typeof(TimeRegNotesRow), Command.FromMethod<TransitionData>(EditNoteTransition));
            TransitionEditMapper.RegisterAction(typeof(TimePersDiaryClockingRow), Command.FromMethod<TransitionData>(EditClockingTransition));
            TransitionEditMapper.RegisterAction(typeof(ProjectTransactionRow), Command.FromMethod<TransitionData>(EditProjectHoursTransition));
            TransitionEditMapper.RegisterAction(typeof(TimePersDiaryResultRow), Command.FromMethod<TransitionData>(EditWageCodeHoursTransition));
            TransitionEditMapper.RegisterAction(typeof(WorkOrderCodingRow), Command.FromMethod<TransitionData>(EditWorkOrderHoursTransition));
        }

        /// <summary>
        /// Each editor passes EditTransition the record type, the target form and the Global slot
        /// to fill. A note, for example, is stored as NotesParameters for its day with Note set to
        /// the record.
        /// </summary>
        private void EditNoteTransition(TransitionData transition) => EditTransition<TimeRegNotesRow>(transition, NavigationLocations.TimeRegNotes,
            (day, note) => Global.NotesParamGlobal = new NotesParameters(day) { Note = note });

        private void EditClockingTransition(TransitionData transition) => EditTransition<TimePersDiaryClockingRow>(transition, NavigationLocations.Clockings,
            (day, clocking) => Global.ClockingParamGlobal = new ClockingParameters(day) { Type = ClockingParameters.ClockingType.EditClockingIntervals, ClockingRow = clocking });

        private void EditProjectHoursTransition(TransitionData transition) => EditTransition<ProjectTransactionRow>(transition, NavigationLocations.ProjectHours,
            (day, line) => Global.ProjectHoursParamGlobal = new ProjectHoursParameters(day) { ProjectHoursLine = line });

        private void EditWageCodeHoursTransition(TransitionData transition) => EditTransition<TimePersDiaryResultRow>(transition, NavigationLocations.WageCodeHours,
            (day, line) => Global.WageCodeHoursParamGlobal = new WageCodeHoursParameters(day) { WageHoursLine = line });

        private void EditWorkOrderHoursTransition(TransitionData transition) => EditTransition<WorkOrderCodingRow>(transition, NavigationLocations.WorkOrderHours,
            (day, line) => Global.WorkOrderHoursParamGlobal = new WorkOrderHoursParameters(day) { WorkOrderCodingRow = line });

        /// <summary>
        /// Opens the form of a pending change as the day details and hours lists do: the form's
        /// Global slot gets the record's day and the record as the line to edit. A pending delete
        /// or a record outside the calendar opens nothing.
        /// </summary>
        private void EditTransition<T>(TransitionData transition, NavigationLocation form, Action<DayVM, T> setParameters) where T : SyncedRowBase, IDayRow, new()
        {
            var record = TransitionEditMapper.GetTransitionRecord<T>(transition);
            // A null record and a record pending deletion both yield a null day, as does an
            // account date the calendar does not contain.
            var day = record == null || _calendar.VM.IsPendingDelete(record) ? null : _calendar.VM.GetDay(record.AccountDate);
            if (day != null)
            {
                setParameters(_calendar.VM.GetProjectHoursVm((TimeTrackerDay)day), record);
                _navigationService.NavigateTo(form);
            }
        }

        /// <summary>
        /// Configuration error  message dialog pop up.
        /// Shown when no data is configured.
        /// </summary>
        public void ShowConfigurationError()
        {
            // A single OK button only closes the dialog. The activity stays open, with the menu
            // button disabled and the calendar disabled after OnResume.
            var dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetTitle(Strings.ConfigError);
            dialogBuilder.SetMessage(Strings.ConfigErrorExplanation);
            dialogBuilder.SetPositiveButton(Strings.Ok, (senderAlert, args) => { return; });
            var dialog = dialogBuilder.Create();
            dialog.Show();
        }
    }
}
