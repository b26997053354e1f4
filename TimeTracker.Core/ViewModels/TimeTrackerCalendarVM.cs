using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using TimeTracker.Data;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Data;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.Utility;
using Strings = TimeTracker.Localisation.Resources;

namespace TimeTracker.Core
{
    /// <summary>
    /// The calendar of the home screen over the local database: one DayVM per day (kept per day),
    /// the DayVMs of the selected days, confirmation of the selected days, edit rights, and the
    /// sync state of the whole database.
    /// </summary>
    public class TimeTrackerCalendarVM : CalendarVM
    {
        #region Members

        private readonly Dictionary<DateTime, DayVM> _dayVms = new Dictionary<DateTime, DayVM>();
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;
        private AppDataContext _dataContext;
        private IList<TransitionData> _pending = new List<TransitionData>();
        private EventHandler _onRequestRefresh;

        #endregion

        public TimeTrackerCalendarVM(TimeTrackerCalendarDefinition calendar) : base(calendar)
        {
        }

        #region Events

        public event EventHandler OnInitialized;

        public event EventHandler OnRequestSyncScreen;

        /// <summary>
        /// Raised after the data changed. The view model listens to the data handler only while
        /// this event has handlers, so a calendar whose view let go of it is neither kept alive nor
        /// reloaded.
        /// </summary>
        public event EventHandler OnRequestRefresh
        {
            add
            {
                if (_onRequestRefresh == null && DataHandler != null)
                {
                    DataHandler.Changed += HandleDataChanged;
                }
                _onRequestRefresh += value;
            }
            remove
            {
                _onRequestRefresh -= value;
                if (_onRequestRefresh == null && DataHandler != null)
                {
                    DataHandler.Changed -= HandleDataChanged;
                }
            }
        }

        /// <summary>
        /// Raised after each reload; the DayVMs drop their rows and refresh.
        /// </summary>
        internal event EventHandler Reloaded;

        #endregion

        #region Properties

        public IDataHandler DataHandler { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public ISettings AppSettings { get; set; }

        /// <summary>
        /// The context the data is read from and written to; until one is set, one from the data
        /// handler.
        /// </summary>
        public AppDataContext DataContext
        {
            get
            {
                return _dataContext ?? (_dataContext = DataHandler?.CreateDataContext());
            }
            set
            {
                _dataContext = value;
                Reload();
            }
        }

        public TimeTrackerData Data { get; private set; } = new TimeTrackerData(false, new AbsenceLimitRow[0]);

        /// <summary>
        /// The DayVMs of the selected days, in date order.
        /// </summary>
        public IEnumerable<DayVM> DaySummaries => SelectedDays.Select(i => GetProjectHoursVm((TimeTrackerDay)i)).ToList();

        #endregion

        #region Methods

        /// <summary>
        /// Loads the data, then raises OnInitialized.
        /// </summary>
        public void Initialize()
        {
            Reload();
            OnInitialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reloads everything from the database (for example after a form saved).
        /// </summary>
        public Task UpdateCalendar()
        {
            Reload();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The view model of the day, kept per day. A kept one that was moved to another day in
        /// place is replaced.
        /// </summary>
        public DayVM GetProjectHoursVm(TimeTrackerDay day)
        {
            lock (_dayVms)
            {
                if (!_dayVms.TryGetValue(day.Date, out var vm) || vm.Day.Date != day.Date)
                {
                    vm = new DayVM { Day = day, Parent = this };
                    _dayVms[day.Date] = vm;
                }
                return vm;
            }
        }

        /// <summary>
        /// True when the server lets the employee edit rows of this type.
        /// </summary>
        public bool CanEditRecordType(Type rowType)
        {
            return AppParameterExtensions.IsRecordTypeEditable(rowType);
        }

        public bool IsPendingDelete(RowBase row)
        {
            return (row as SyncedRowBase)?.SyncState == SynchronizationState.Deleted;
        }

        public void ConfirmSelectedDays()
        {
            foreach (var day in DaySummaries.Where(i => i.CanConfirm))
            {
                day.SetConfirmed(true);
            }
        }

        public void UnConfirmSelectedDays()
        {
            foreach (var day in DaySummaries.Where(i => i.CanUnConfirm))
            {
                day.SetConfirmed(false);
            }
        }

        public void RequestSyncScreen()
        {
            OnRequestSyncScreen?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called after this view model wrote to the database. While it listens to the data
        /// handler the write comes back as a change; otherwise it reloads here.
        /// </summary>
        internal void AfterWrite()
        {
            if (_onRequestRefresh == null)
            {
                Reload();
            }
        }

        /// <summary>
        /// Reads the plans of the calendar's range into its days, the absence limits and the
        /// pending changes, and makes the DayVMs read their rows again.
        /// </summary>
        private void Reload()
        {
            var context = DataContext;
            var schedules = context == null ? new Dictionary<DateTime, EmpDailyScheduleRow>()
                : context.GetForDays<EmpDailyScheduleRow>(Calendar.StartDate, Calendar.EndDate).ToDictionary(i => i.AccountDate.Date);
            foreach (TimeTrackerDay day in Calendar.AllDays)
            {
                day.Schedule = schedules.TryGetValue(day.Date, out var schedule) ? schedule : null;
            }
            _pending = DataHandler?.GetPendingTransitions() ?? new List<TransitionData>();
            Data = new TimeTrackerData(schedules.Count > 0, context?.GetAll<AbsenceLimitRow>() ?? new List<AbsenceLimitRow>());
            Reloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Changes may come from the sync's worker thread; they are handled on the thread that
        /// created this view model (the UI thread in the app).
        /// </summary>
        private void HandleDataChanged(object sender, EventArgs e)
        {
            if (_uiContext != null && SynchronizationContext.Current != _uiContext)
            {
                _uiContext.Post(_ => HandleDataChanged(sender, e), null);
                return;
            }
            Reload();
            _onRequestRefresh?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Sync state

        private SyncEventArgs LastSyncEvent => DataHandler?.LastSyncEvent;

        /// <summary>
        /// Error after a failed sync or while the server refuses a change; Modified while changes
        /// wait for the sync; Unknown without data; ReadOnly when the server takes no changes;
        /// otherwise Current.
        /// </summary>
        public SynchronizationState SyncState
        {
            get
            {
                if (LastSyncEvent?.EventType == SyncEventType.Failed || _pending.Any(i => i.Message != null))
                {
                    return SynchronizationState.Error;
                }
                if (_pending.Count > 0)
                {
                    return SynchronizationState.Modified;
                }
                if (!Data.HasData)
                {
                    return SynchronizationState.Unknown;
                }
                return string.IsNullOrEmpty(AppParameterExtensions.GetValue(AppParameterExtensions.EditableRowTypes)) ? SynchronizationState.ReadOnly : SynchronizationState.Current;
            }
        }

        public UmaColor SyncStateColor => MapSyncColor(SyncState);

        public string SyncMessage
        {
            get
            {
                if (LastSyncEvent?.EventType == SyncEventType.Started)
                {
                    return Strings.Syncing;
                }
                if (LastSyncEvent?.EventType == SyncEventType.Failed)
                {
                    return Strings.SyncFailing + "\n" + LastSyncEvent.Message;
                }
                var refused = _pending.Where(i => i.Message != null).Select(i => i.Description + ": " + i.Message);
                return refused.Any() ? string.Join("\n", refused) : PendingText(_pending.Count);
            }
        }

        public string SyncMessageHeader => Strings.SyncPopupHeader;

        public bool IsSyncMonitorLinkEnabled => SyncState >= SynchronizationState.Created;

        /// <summary>
        /// "3 Pending transactions", or the idle text when nothing waits.
        /// </summary>
        internal static string PendingText(int count)
        {
            return count == 0 ? Strings.Idle : string.Format("{0} {1}", count, count == 1 ? Strings.PendingTransaction : Strings.PendingTransactions);
        }

        /// <summary>
        /// The bulb colour of a sync state: hidden, green when current, gray when read-only,
        /// orange while waiting for the sync, red on error.
        /// </summary>
        public static UmaColor MapSyncColor(SynchronizationState state)
        {
            switch (state)
            {
                case SynchronizationState.Current:
                    return Colors.IndicatorGreen;
                case SynchronizationState.ReadOnly:
                    return Colors.IndicatorGray;
                case SynchronizationState.Created:
                case SynchronizationState.Modified:
                case SynchronizationState.Deleted:
                    return Colors.WeltadorWarnOrange;
                case SynchronizationState.Error:
                    return Colors.ErrorColor;
                default:
                    return Colors.Transparent;
            }
        }

        public static UmaColor MapSyncRequiredColor(bool syncRequired)
        {
            return syncRequired ? Colors.WeltadorWarnOrange : Colors.Transparent;
        }

        #endregion
    }
}
