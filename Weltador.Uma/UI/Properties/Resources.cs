namespace Weltador.Uma.UI.Properties
{
    /// <summary>
    /// The framework's own UI strings.
    /// </summary>
    public static class Resources
    {
        public static string SyncMonitor => "Sync monitor";

        public static string About => "About";

        public static string Save => "Save";

        public static string Cancel => "Cancel";

        /// <summary>
        /// The summary lists' action that opens the list layout designer, and the designer's title.
        /// </summary>
        public static string Layout => "Layout";

        /// <summary>
        /// The action-bar item that opens and closes the navigation drawer.
        /// </summary>
        public static string Menu => "Menu";
    }
}
