using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the note form on a day; a null Note writes a new note.
    /// </summary>
    public class NotesParameters
    {
        public NotesParameters(DayVM vm)
        {
            VM = vm;
        }

        public DayVM VM { get; private set; }

        public TimeRegNotesRow Note { get; set; }
    }
}
