using System.Collections.Generic;
using System.Linq;
using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the clocking form for one day or, for an absence, for all selected days at once. A
    /// null ClockingRow means a new clocking.
    /// </summary>
    public class ClockingParameters
    {
        public enum ClockingType
        {
            ClockIn,
            ClockOut,
            ClockLunch,
            Absence,
            EditClockingIntervals
        }

        public ClockingParameters(DayVM vm) : this(new[] { vm })
        {
        }

        public ClockingParameters(IEnumerable<DayVM> days)
        {
            Days = days.ToList();
        }

        /// <summary>
        /// The days the clocking is for (one, except for an absence over the selected days).
        /// </summary>
        public IList<DayVM> Days { get; private set; }

        /// <summary>
        /// The first (or only) day.
        /// </summary>
        public DayVM VM => Days.FirstOrDefault();

        public ClockingType Type { get; set; }

        public TimePersDiaryClockingRow ClockingRow { get; set; }
    }
}
