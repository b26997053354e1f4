/*
 * Edits one result (hours on a wage code) of a day through the base add-or-edit flow. Read shows
 * the stored code, name and hours. Write fills the row back from the fields, and the base save
 * then inserts it with the form's day or updates it.
 */
using System.Linq;
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// Hours of a day on a wage code picked from the list: adds a result or edits the given one.
    /// </summary>
    public class WageCodeHoursFormData : RowFormData<TimePersDiaryResultRow>
    {
        private readonly LookupFormField<WageCodeRow> _wageCode;
        private readonly FormField _wageHours;

        public WageCodeHoursFormData()
        {
            _wageCode = AddLookup<WageCodeRow>(nameof(TimePersDiaryResultRow.WageCode), true, w => w.WageCode, w => w.Name);
            _wageHours = Form.Add(nameof(TimePersDiaryResultRow.WageHours), FormFieldKind.Number, true);
        }

        public override Task LoadAsync(object parameters)
        {
            var wageHours = (WageCodeHoursParameters)parameters;
            Load(wageHours.VM, wageHours.WageHoursLine);
            return Task.CompletedTask;
        }

        protected override void Read(TimePersDiaryResultRow row)
        {
            // The stored WageName is shown as the picked text, without a lookup in the wage code
            // list.
            _wageCode.SetValue(row.WageCode, row.WageName);
            _wageHours.Value = row.WageHours;
        }

        protected override void Write(TimePersDiaryResultRow row)
        {
            row.WageCode = (string)_wageCode.Value;
            row.WageName = _wageCode.Text;
            // The wage type is copied from the wage code list, e.g. a code listed as Absence makes
            // the result Absence. A code not in the list keeps the row's current type, which for a
            // new row is the enum default Presence.
            row.WageType = Data.GetAll<WageCodeRow>().FirstOrDefault(w => w.WageCode == row.WageCode)?.WageType ?? row.WageType;
            row.WageHours = (double?)_wageHours.Value;
        }
    }
}
