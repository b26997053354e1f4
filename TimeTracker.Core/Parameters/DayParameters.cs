namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the day details on one day.
    /// </summary>
    public class DayParameters
    {
        public DayParameters(DayVM vm)
        {
            Single = vm;
        }

        /// <summary>
        /// The day to show first.
        /// </summary>
        public DayVM Single { get; private set; }
    }
}
