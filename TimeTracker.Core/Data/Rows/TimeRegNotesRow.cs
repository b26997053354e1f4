using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// The note of a day.
    /// </summary>
    public class TimeRegNotesRow : SyncedRowBase, IDayRow
    {
        public DateTime AccountDate { get; set; }
        public string NoteText { get; set; }
    }
}
