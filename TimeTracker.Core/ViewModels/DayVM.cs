using System;
using System.Collections.Generic;
using System.Linq;
using TimeTracker.Data;
using Weltador.Uma.Utility;
using Strings = TimeTracker.Localisation.Resources;

namespace TimeTracker.Core
{
    /// <summary>
    /// One day of the employee, read from the local database through the parent's data context:
    /// the plan, the rows of the day, the hours they give, confirmation and sync state. Setting Day
    /// moves the view model to another day; the rows are read again when next asked for.
    /// </summary>
    public class DayVM
    {
        /// <summary>
        /// How the reported hours of a day stand against its plan.
        /// </summary>
        public enum DisplayState
        {
            Over,
            Under,
            Progress,
            Empty
        }

        #region Members

        private readonly object _lock = new object();
        private TimeTrackerDay _day;
        private TimeTrackerCalendarVM _parent;
        private bool _loaded;
        private EmpDailyScheduleRow _schedule;
        private IList<TimePersDiaryClockingRow> _clockings;
        private IList<TimePersDiaryResultRow> _results;
        private IList<TimeRegNotesRow> _notes;
        private IList<ProjectTransactionRow> _projects;
        private IList<WorkOrderCodingRow> _workOrders;
        private IList<TimeBalanceValueRow> _balances;

        #endregion

        /// <summary>
        /// Raised when the day's data changed.
        /// </summary>
        public event EventHandler OnRequestRefresh;

        #region Day and parent

        public TimeTrackerDay Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
                _loaded = false;
            }
        }

        public TimeTrackerCalendarVM Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != null)
                {
                    _parent.Reloaded -= HandleParentReloaded;
                }
                _parent = value;
                _loaded = false;
                if (_parent != null)
                {
                    _parent.Reloaded += HandleParentReloaded;
                }
            }
        }

        #endregion

        #region Plan and hours

        public EmpDailyScheduleRow EmpDailyScheduleInfo => Load()._schedule;

        public bool HasScheduleData => EmpDailyScheduleInfo != null;

        public double DailyScheduleHours => EmpDailyScheduleInfo?.PlannedHours ?? 0;

        /// <summary>
        /// Hours of the day's results on presence wage codes.
        /// </summary>
        public double PresHours => ResultHours(WageCodeType.Presence);

        /// <summary>
        /// Hours of the day's results on absence wage codes.
        /// </summary>
        public double AbsenceHours => ResultHours(WageCodeType.Absence);

        public double ProjectHours => ProjectTransactions.Sum(i => i.InternalQuantity ?? 0);

        public double WorkOrderHours => WorkOrderCodings.Sum(i => i.Quantity ?? 0);

        public bool IsManualResultsBased => EmpDailyScheduleInfo?.IsManualResultsBased ?? false;

        #endregion

        #region Rows of the day

        /// <summary>
        /// The clocking intervals by start time, with those pending deletion (shown struck through).
        /// </summary>
        public IEnumerable<TimePersDiaryClockingRow> TimePersDiaryClockingRows => Load()._clockings.OrderBy(i => i.StartTime);

        public bool HasClockingRows => TimePersDiaryClockingRows.Any();

        /// <summary>
        /// The results, with those pending deletion (shown struck through).
        /// </summary>
        public IEnumerable<TimePersDiaryResultRow> TimePersDiariesTransactionResults => Load()._results;

        public bool HasDiaryTransactions => TimePersDiariesTransactionResults.Any();

        public TimeRegNotesRow TimeRegNotesRow => Load()._notes.FirstOrDefault(i => !IsDeleted(i));

        public bool HasNote => TimeRegNotesRow != null;

        public IEnumerable<ProjectTransactionRow> ProjectTransactions => Load()._projects.Where(i => !IsDeleted(i)).ToList();

        public IEnumerable<WorkOrderCodingRow> WorkOrderCodings => Load()._workOrders.Where(i => !IsDeleted(i)).ToList();

        public IEnumerable<TimeBalanceValueRow> TimeBalanceValues => Load()._balances;

        public bool HasTimeBalanceValues => TimeBalanceValues.Any();

        /// <summary>
        /// All absence requests of the employee.
        /// </summary>
        public IEnumerable<HolidayRequestRow> HolidayRequests => Parent?.DataContext?.GetAll<HolidayRequestRow>() ?? new List<HolidayRequestRow>();

        #endregion

        #region Clocking and confirmation

        /// <summary>
        /// An interval of the day is open, so it can be clocked out.
        /// </summary>
        public bool CanCloseClockingInterval => OpenClockingInterval != null;

        /// <summary>
        /// The day's interval that has no end yet, if any.
        /// </summary>
        internal TimePersDiaryClockingRow OpenClockingInterval => TimePersDiaryClockingRows.FirstOrDefault(i => !IsDeleted(i) && i.EndTime == null);

        /// <summary>
        /// Lunch can be taken while clocked in, once a day.
        /// </summary>
        public bool CanAddLunchInterval => CanCloseClockingInterval && !TimePersDiaryClockingRows.Any(i => !IsDeleted(i) && i.TimeType == ClockingTimeType.Lunch);

        /// <summary>
        /// The server will compute the day's results again: an interval is open or a clocking
        /// waits for the sync.
        /// </summary>
        public bool HasPendingResultSync => EmpDailyScheduleInfo?.SyncRequiredRes == "TRUE" || TimePersDiaryClockingRows.Any(i => IsPending(i));

        public bool CanConfirm => CanChangeConfirmation(false);

        public bool CanUnConfirm => CanChangeConfirmation(true);

        /// <summary>
        /// Confirms an unconfirmed day and unconfirms a confirmed one; the change syncs.
        /// </summary>
        public void ReverseConfirmation()
        {
            if (HasScheduleData)
            {
                SetConfirmed(!EmpDailyScheduleInfo.Confirmed);
            }
        }

        internal void SetConfirmed(bool confirmed)
        {
            var schedule = EmpDailyScheduleInfo;
            schedule.Confirmed = confirmed;
            Parent.DataContext.Update(schedule);
            _loaded = false;
            Parent.AfterWrite();
        }

        /// <summary>
        /// The day is confirmable, in the given confirmation state, and the server lets the
        /// employee change plans.
        /// </summary>
        private bool CanChangeConfirmation(bool confirmed)
        {
            var schedule = EmpDailyScheduleInfo;
            return schedule != null && schedule.IsConfirmable && schedule.Confirmed == confirmed && Parent.CanEditRecordType(typeof(EmpDailyScheduleRow));
        }

        #endregion

        #region Sync state

        /// <summary>
        /// The most severe state among the day's rows.
        /// </summary>
        public SynchronizationState SyncState => AllRows.Select(i => i.SyncState).DefaultIfEmpty(SynchronizationState.Current).Max();

        public UmaColor SyncStateColor => TimeTrackerCalendarVM.MapSyncColor(SyncState);

        public string SyncMessage
        {
            get
            {
                var rows = AllRows;
                var refused = rows.Where(i => i.SyncState == SynchronizationState.Error).Select(i => i.SyncMessage);
                return refused.Any() ? string.Join("\n", refused) : TimeTrackerCalendarVM.PendingText(rows.Count(IsPending));
            }
        }

        public string SyncMessageHeader => Strings.SyncPopupHeader;

        public bool IsSyncMonitorLinkEnabled => SyncState >= SynchronizationState.Created;

        #endregion

        #region Loading

        private IEnumerable<SyncedRowBase> AllRows
        {
            get
            {
                var day = Load();
                return day._clockings.Concat<SyncedRowBase>(day._results).Concat(day._notes).Concat(day._projects).Concat(day._workOrders)
                    .Concat(day._schedule == null ? new SyncedRowBase[0] : new SyncedRowBase[] { day._schedule }).ToList();
            }
        }

        private double ResultHours(WageCodeType wageType)
        {
            return TimePersDiariesTransactionResults.Where(i => i.WageType == wageType && !IsDeleted(i)).Sum(i => i.WageHours ?? 0);
        }

        private static bool IsDeleted(SyncedRowBase row)
        {
            return row.SyncState == SynchronizationState.Deleted;
        }

        /// <summary>
        /// True while the row's change waits for the sync.
        /// </summary>
        internal static bool IsPending(SyncedRowBase row)
        {
            return row.SyncState == SynchronizationState.Created || row.SyncState == SynchronizationState.Modified || IsDeleted(row);
        }

        /// <summary>
        /// Reads the day's rows (with those pending deletion) unless already read for this day,
        /// and marks the day dirty while changes wait and in error when the server refused one.
        /// </summary>
        private DayVM Load()
        {
            lock (_lock)
            {
                if (!_loaded)
                {
                    var context = Parent?.DataContext;
                    var date = _day.Date;
                    _schedule = context?.GetSchedule(date);
                    _clockings = context?.GetForDay<TimePersDiaryClockingRow>(date, true) ?? new List<TimePersDiaryClockingRow>();
                    _results = context?.GetForDay<TimePersDiaryResultRow>(date, true) ?? new List<TimePersDiaryResultRow>();
                    _notes = context?.GetForDay<TimeRegNotesRow>(date, true) ?? new List<TimeRegNotesRow>();
                    _projects = context?.GetForDay<ProjectTransactionRow>(date, true) ?? new List<ProjectTransactionRow>();
                    _workOrders = context?.GetForDay<WorkOrderCodingRow>(date, true) ?? new List<WorkOrderCodingRow>();
                    _balances = context?.GetForDay<TimeBalanceValueRow>(date) ?? new List<TimeBalanceValueRow>();
                    _loaded = true;
                    _day.Schedule = _schedule;
                    var rows = AllRows;
                    _day.SetDirty(rows.Any(IsPending));
                    _day.HasNotifiableErrors = rows.Any(i => i.SyncState == SynchronizationState.Error);
                }
                return this;
            }
        }

        private void HandleParentReloaded(object sender, EventArgs e)
        {
            _loaded = false;
            OnRequestRefresh?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
