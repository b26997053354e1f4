using TimeTracker.Data;

namespace TimeTracker.Core.Parameters
{
    /// <summary>
    /// Opens the absence request form; a null HolidayRequestLine adds a request.
    /// </summary>
    public class AbsenceRequestParameters
    {
        public DayVM VM { get; set; }

        public HolidayRequestRow HolidayRequestLine { get; set; }
    }
}
