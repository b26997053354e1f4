namespace TimeTracker.Data
{
    /// <summary>
    /// Status of an absence request on the server.
    /// </summary>
    public enum AbsenceRequestStatus
    {
        Registered,
        Submitted,
        Approved,
        Rejected,
        Cancelled
    }
}
