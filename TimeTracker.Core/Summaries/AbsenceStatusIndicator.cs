using Weltador.Uma.Utility;

namespace TimeTracker.Core.Summaries
{
    /// <summary>
    /// The status badge of an absence request: its text ("SYNC_REQ" while a change waits for the
    /// sync) and background colour.
    /// </summary>
    public class AbsenceStatusIndicator
    {
        public AbsenceStatusIndicator(string icon, UmaColor color)
        {
            Icon = icon;
            Color = color;
        }

        public string Icon { get; private set; }

        public UmaColor Color { get; private set; }
    }
}
