using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the project hours form on a day; a null ProjectHoursLine adds hours.
    /// </summary>
    public class ProjectHoursParameters
    {
        public ProjectHoursParameters(DayVM vm)
        {
            VM = vm;
        }

        public DayVM VM { get; private set; }

        public ProjectTransactionRow ProjectHoursLine { get; set; }
    }
}
