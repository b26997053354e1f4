/*
 * Edits one work order hours line of a day. LoadAsync passes the day and the line (null to add) to
 * the base Load, which calls Read for an existing line. The base save calls Write and then inserts
 * a new line with the form's day or updates the existing one.
 */
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// Hours of a day on a work order picked from the list: adds a line or edits the given one.
    /// </summary>
    public class WorkOrderHoursFormData : RowFormData<WorkOrderCodingRow>
    {
        private readonly LookupFormField<WorkOrderRow> _workOrder;
        private readonly FormField _quantity;
        private readonly FormField _description;

        public WorkOrderHoursFormData()
        {
            // Orders are picked by OrderNo and shown by Description. Write keeps the shown text as
            // OrderDescription, and Read shows that stored text again without a lookup.
            _workOrder = AddLookup<WorkOrderRow>(nameof(WorkOrderCodingRow.OrderNo), true, w => w.OrderNo, w => w.Description);
            _quantity = Form.Add(nameof(WorkOrderCodingRow.Quantity), FormFieldKind.Number, true);
            _description = Form.Add(nameof(WorkOrderCodingRow.Description), FormFieldKind.Text);
        }

        public override Task LoadAsync(object parameters)
        {
            var workOrderHours = (WorkOrderHoursParameters)parameters;
            Load(workOrderHours.VM, workOrderHours.WorkOrderCodingRow);
            return Task.CompletedTask;
        }

        protected override void Read(WorkOrderCodingRow row)
        {
            _workOrder.SetValue(row.OrderNo, row.OrderDescription);
            _quantity.Value = row.Quantity;
            _description.Value = row.Description;
        }

        protected override void Write(WorkOrderCodingRow row)
        {
            row.OrderNo = (string)_workOrder.Value;
            row.OrderDescription = _workOrder.Text;
            // The quantity field is required, so a saved line always has its hours filled in.
            row.Quantity = (double?)_quantity.Value;
            row.Description = (string)_description.Value;
        }
    }
}
