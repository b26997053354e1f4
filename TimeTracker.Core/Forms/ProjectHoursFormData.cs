/*
 * Edits one project hours line of a day. The base Load takes the day and the line (null to add)
 * and calls Read for an existing line. The base save calls Write, sets AccountDate on a new row
 * because it is a day row, and then inserts or updates it.
 */
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// Hours of a day on a project picked from the list: adds a line or edits the given one.
    /// </summary>
    public class ProjectHoursFormData : RowFormData<ProjectTransactionRow>
    {
        private readonly LookupFormField<ProjectRow> _project;
        private readonly FormField _activity;
        private readonly FormField _quantity;
        private readonly FormField _description;

        public ProjectHoursFormData()
        {
            // The project is picked by ProjectId, with its Name as the item text.
            _project = AddLookup<ProjectRow>(nameof(ProjectTransactionRow.ProjectId), true, p => p.ProjectId, p => p.Name);
            _activity = Form.Add(nameof(ProjectTransactionRow.Activity), FormFieldKind.Text);
            _quantity = Form.Add(nameof(ProjectTransactionRow.InternalQuantity), FormFieldKind.Number, true);
            _description = Form.Add(nameof(ProjectTransactionRow.Description), FormFieldKind.Text);
        }

        public override Task LoadAsync(object parameters)
        {
            var projectHours = (ProjectHoursParameters)parameters;
            Load(projectHours.VM, projectHours.ProjectHoursLine);
            return Task.CompletedTask;
        }

        protected override void Read(ProjectTransactionRow row)
        {
            // The stored ProjectName is shown as the picked text, without looking the project up.
            _project.SetValue(row.ProjectId, row.ProjectName);
            _activity.Value = row.Activity;
            _quantity.Value = row.InternalQuantity;
            _description.Value = row.Description;
        }

        protected override void Write(ProjectTransactionRow row)
        {
            row.ProjectId = (string)_project.Value;
            // The picked item's text is stored as ProjectName, so the line carries the name along
            // with the id.
            row.ProjectName = _project.Text;
            row.Activity = (string)_activity.Value;
            row.InternalQuantity = (double?)_quantity.Value;
            row.Description = (string)_description.Value;
        }
    }
}
