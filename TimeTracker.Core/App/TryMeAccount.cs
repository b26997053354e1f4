namespace TimeTracker.Core.Auth
{
    /// <summary>
    /// The server's demo account, which try-me mode signs in to.
    /// </summary>
    public static class TryMeAccount
    {
        public const string UserName = "demo";
        public const string Password = "demo";
    }
}
