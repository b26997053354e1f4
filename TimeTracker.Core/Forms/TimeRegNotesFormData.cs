/*
 * Edits the note of one day. The base Load takes the day and the note (null to add), and Read
 * shows NoteText. The base save calls Write, dates a new note to the form's day, and inserts it or
 * updates the existing one.
 */
using System.Threading.Tasks;
using TimeTracker.Core.Parameters;
using TimeTracker.Data;
using Weltador.Uma.UI.Forms;

namespace TimeTracker.Core.Forms
{
    /// <summary>
    /// The note of a day: adds one or edits the given one.
    /// </summary>
    public class TimeRegNotesFormData : RowFormData<TimeRegNotesRow>
    {
        private readonly FormField _noteText;

        public TimeRegNotesFormData()
        {
            _noteText = Form.Add(nameof(TimeRegNotesRow.NoteText), FormFieldKind.Text, true);
        }

        public override Task LoadAsync(object parameters)
        {
            var notes = (NotesParameters)parameters;
            Load(notes.VM, notes.Note);
            return Task.CompletedTask;
        }

        protected override void Read(TimeRegNotesRow row)
        {
            _noteText.Value = row.NoteText;
        }

        protected override void Write(TimeRegNotesRow row)
        {
            row.NoteText = (string)_noteText.Value;
        }
    }
}
