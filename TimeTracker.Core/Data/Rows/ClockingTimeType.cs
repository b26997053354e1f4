namespace TimeTracker.Data
{
    /// <summary>
    /// Kind of a clocking interval.
    /// </summary>
    public enum ClockingTimeType
    {
        Work,
        Lunch,
        Absence
    }
}
