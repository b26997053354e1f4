using Weltador.Uma.Utility;

namespace TimeTracker.Core
{
    /// <summary>
    /// A one-character icon with its colour, shown in a corner of a day cell.
    /// </summary>
    public class DayStatusIndicator
    {
        public DayStatusIndicator(char icon, UmaColor color)
        {
            Icon = icon;
            Color = color;
        }

        public char Icon { get; private set; }

        public UmaColor Color { get; private set; }
    }
}
