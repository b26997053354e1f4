namespace TimeTracker.Data
{
    /// <summary>
    /// Whether hours on a wage code count as presence, absence or extra (neither).
    /// </summary>
    public enum WageCodeType
    {
        Presence,
        Absence,
        Extra
    }
}
