using System;

namespace TimeTracker.Data
{
    /// <summary>
    /// A row that belongs to one day (AccountDate, at midnight).
    /// </summary>
    public interface IDayRow
    {
        DateTime AccountDate { get; set; }
    }
}
