namespace TimeTracker.Core.Commands
{
    /// <summary>
    /// The app's commands; the app imports this namespace but uses nothing from it.
    /// </summary>
    public static class NamespaceDoc
    {
    }
}
