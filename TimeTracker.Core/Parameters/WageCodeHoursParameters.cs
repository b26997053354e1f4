using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the wage-code hours form on a day; a null WageHoursLine adds a result.
    /// </summary>
    public class WageCodeHoursParameters
    {
        public WageCodeHoursParameters(DayVM vm)
        {
            VM = vm;
        }

        public DayVM VM { get; private set; }

        public TimePersDiaryResultRow WageHoursLine { get; set; }
    }
}
