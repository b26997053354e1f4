using System.Collections.Generic;
using TimeTracker.Data;

namespace TimeTracker.Core
{
    /// <summary>
    /// What the calendar loaded from the local database: whether the server sent a plan for the
    /// calendar's range (without one the app is not configured), and the absence limits.
    /// </summary>
    public class TimeTrackerData
    {
        public TimeTrackerData(bool hasData, IEnumerable<AbsenceLimitRow> absenceLimits)
        {
            HasData = hasData;
            AbsenceLimits = absenceLimits;
        }

        public bool HasData { get; private set; }

        public IEnumerable<AbsenceLimitRow> AbsenceLimits { get; private set; }
    }
}
