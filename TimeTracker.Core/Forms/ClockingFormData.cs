/*
 * Builds one clocking form for each ClockingParameters.Type. LoadAsync picks the target days and
 * the row to edit: the day's open interval for ClockOut, the given row for EditClockingIntervals,
 * and none otherwise. It also sets the interval kind and which fields are shown, and fills in
 * times. Validate adds a plan check over all target days. OnSaveAsync hands an edit to the base
 * save, but when adding it writes one new interval per day itself. Write turns the time-of-day
 * fields into date-times on each row's AccountDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using TimeTracker.Localisation;
using Weltador.Uma.UI.Forms;
using ClockingType = TimeTracker.Core.Parameters.ClockingParameters.ClockingType;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// A clocking of a day, by type: ClockIn opens a work interval at the current time, ClockOut
    /// closes the day's open interval (at the current time unless changed), ClockLunch adds a lunch
    /// interval, Absence adds an absence interval of the picked type on each of the given days
    /// (times from the first day's plan unless changed; every day needs a plan), EditClockingIntervals changes or deletes
    /// the given interval.
    /// </summary>
    public class ClockingFormData : RowFormData<TimePersDiaryClockingRow>
    {
        private readonly LookupFormField<AbsenceTypeRow> _absenceType;
        private readonly FormField _startTime;
        private readonly FormField _endTime;
        private readonly FormField _note;
        /// <summary>
        /// The target days: the given days for Absence, otherwise only the form's day. OnSaveAsync
        /// adds one row for each entry.
        /// </summary>
        private IList<DayVM> _days;
        /// <summary>
        /// The kind of the interval. A new row gets it in OnSaveAsync, because Write never sets
        /// TimeType.
        /// </summary>
        private ClockingTimeType _timeType;

        public ClockingFormData()
        {
            _absenceType = AddLookup<AbsenceTypeRow>(nameof(TimePersDiaryClockingRow.AbsenceType), true, a => a.AbsenceType, a => a.Name);
            _startTime = Form.Add(nameof(TimePersDiaryClockingRow.StartTime), FormFieldKind.Time, true);
            _endTime = Form.Add(nameof(TimePersDiaryClockingRow.EndTime), FormFieldKind.Time, true);
            _note = Form.Add(nameof(TimePersDiaryClockingRow.Note), FormFieldKind.Text);
        }

        public override Task LoadAsync(object parameters)
        {
            var clocking = (ClockingParameters)parameters;
            var now = DateTime.Now.TimeOfDay;
            // Seconds and smaller parts are dropped, e.g. 14:07:42.5 becomes 14:07, so times
            // filled from the clock are whole minutes.
            now = new TimeSpan(now.Hours, now.Minutes, 0);
            _days = clocking.Type == ClockingType.Absence ? clocking.Days : new[] { clocking.VM };
            // For ClockOut with no open interval, row is null and the form adds a new interval.
            var row = clocking.Type == ClockingType.ClockOut ? clocking.VM.OpenClockingInterval
                : clocking.Type == ClockingType.EditClockingIntervals ? clocking.ClockingRow : null;
            // An existing row keeps its own kind. Otherwise ClockLunch gives Lunch, Absence gives
            // Absence, and every other type gives Work.
            _timeType = row?.TimeType ?? (clocking.Type == ClockingType.ClockLunch ? ClockingTimeType.Lunch : clocking.Type == ClockingType.Absence ? ClockingTimeType.Absence : ClockingTimeType.Work);
            Load(clocking.VM, row);
            // This overrides the CanDelete value set by the base Load, so a ClockOut edits the
            // open interval but offers no delete.
            CanDelete = clocking.Type == ClockingType.EditClockingIntervals;
            _absenceType.Visible = _timeType == ClockingTimeType.Absence;
            _endTime.Visible = clocking.Type != ClockingType.ClockIn;
            // The end may stay empty only in EditClockingIntervals. Write then stores a null
            // EndTime, which leaves the interval open.
            _endTime.Required = clocking.Type != ClockingType.EditClockingIntervals;
            switch (clocking.Type)
            {
                case ClockingType.ClockIn:
                case ClockingType.ClockLunch:
                    _startTime.Value = now;
                    break;
                case ClockingType.ClockOut:
                    _endTime.Value = now;
                    break;
                // Times come from the plan of the form's day, not of each target day, e.g.
                // PlannedStart 08:00 and PlannedEnd 16:00 fill 08:00 to 16:00. Without a plan,
                // both stay empty.
                case ClockingType.Absence:
                    var plan = clocking.VM.EmpDailyScheduleInfo;
                    _startTime.Value = plan?.PlannedStart?.TimeOfDay;
                    _endTime.Value = plan?.PlannedEnd?.TimeOfDay;
                    break;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// An absence goes only on days with a plan.
        /// </summary>
        protected override string Validate()
        {
            // Base validation goes first. After that, an absence needs schedule data on every
            // target day, and one day without it refuses the whole form with this message.
            return base.Validate() ?? (_timeType == ClockingTimeType.Absence && _days.Any(d => !d.HasScheduleData) ? Resources.ValidationPeriodNotOneDay : null);
        }

        /// <summary>
        /// Saves the edited interval, or adds one per day.
        /// </summary>
        protected override Task OnSaveAsync()
        {
            // Editing: the base save writes the fields into Row and updates it.
            if (Row != null)
            {
                return base.OnSaveAsync();
            }
            foreach (var day in _days)
            {
                // AccountDate and TimeType are set before Write, because Write builds the times
                // from AccountDate and never sets the kind.
                var row = new TimePersDiaryClockingRow { AccountDate = day.Day, TimeType = _timeType };
                Write(row);
                Data.Insert(row);
            }
            // The calendar refreshes once, after all days are inserted.
            VM.Parent.AfterWrite();
            return Task.CompletedTask;
        }

        protected override void Read(TimePersDiaryClockingRow row)
        {
            // Unlike the other forms, the name comes from the absence type list. A code missing
            // from the list is shown as the code itself.
            _absenceType.SetValue(row.AbsenceType, Data.GetAll<AbsenceTypeRow>().FirstOrDefault(a => a.AbsenceType == row.AbsenceType)?.Name ?? row.AbsenceType);
            _startTime.Value = row.StartTime?.TimeOfDay;
            _endTime.Value = row.EndTime?.TimeOfDay;
            _note.Value = row.Note;
        }

        protected override void Write(TimePersDiaryClockingRow row)
        {
            var date = row.AccountDate.Date;
            // Only absence intervals take a type. For work or lunch, the row's AbsenceType is left
            // as it is.
            if (_absenceType.Visible)
            {
                row.AbsenceType = (string)_absenceType.Value;
            }
            // Times are joined to the row's own date, e.g. 08:30 on a row's day becomes that day
            // at 08:30. An empty field gives null, because adding a null TimeSpan? yields null.
            row.StartTime = date + (TimeSpan?)_startTime.Value;
            row.EndTime = date + (TimeSpan?)_endTime.Value;
            row.Note = (string)_note.Value;
        }
    }
}
