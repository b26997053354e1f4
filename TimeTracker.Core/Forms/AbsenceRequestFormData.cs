/*
 * Edits one absence request over a range of days. LoadAsync hands the day and the request (null to
 * add) to the base Load, which calls Read for an existing row. The base save calls Write and then
 * inserts or updates the row. Status is never written here, so a new request keeps the enum
 * default Registered and an edited one keeps its status.
 */
using System;
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// An absence request of a type picked from the list over a range of days: a new one starts on
    /// the given day as Registered; the given one is edited.
    /// </summary>
    public class AbsenceRequestFormData : RowFormData<HolidayRequestRow>
    {
        private readonly FormField _dateFrom;
        private readonly FormField _dateTo;
        private readonly LookupFormField<AbsenceTypeRow> _absenceType;
        private readonly FormField _reason;

        public AbsenceRequestFormData()
        {
            _dateFrom = Form.Add(nameof(HolidayRequestRow.DateFrom), FormFieldKind.Date, true);
            _dateTo = Form.Add(nameof(HolidayRequestRow.DateTo), FormFieldKind.Date, true);
            _absenceType = AddLookup<AbsenceTypeRow>(nameof(HolidayRequestRow.AbsenceType), true, a => a.AbsenceType, a => a.Name);
            _reason = Form.Add(nameof(HolidayRequestRow.Reason), FormFieldKind.Text);
        }

        public override Task LoadAsync(object parameters)
        {
            // A parameter object of another type throws InvalidCastException here.
            var request = (AbsenceRequestParameters)parameters;
            Load(request.VM, request.HolidayRequestLine);
            if (request.HolidayRequestLine == null)
            {
                // Only when adding: both dates start on the form's day, after the base Load has
                // set VM. Date drops any time part, so a one-day request needs no date entry.
                _dateFrom.Value = _dateTo.Value = VM.Day.Date;
            }
            return Task.CompletedTask;
        }

        protected override void Read(HolidayRequestRow row)
        {
            _dateFrom.Value = row.DateFrom;
            _dateTo.Value = row.DateTo;
            // The stored type name is shown as it is, with no lookup in the absence type list.
            _absenceType.SetValue(row.AbsenceType, row.AbsenceTypeName);
            _reason.Value = row.Reason;
        }

        protected override void Write(HolidayRequestRow row)
        {
            row.DateFrom = (DateTime?)_dateFrom.Value;
            row.DateTo = (DateTime?)_dateTo.Value;
            row.AbsenceType = (string)_absenceType.Value;
            // The picked item's text is stored as the type name, so the request row carries the
            // name along with the code.
            row.AbsenceTypeName = _absenceType.Text;
            row.Reason = (string)_reason.Value;
        }
    }
}
