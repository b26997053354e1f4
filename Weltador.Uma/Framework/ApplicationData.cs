using System;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// App-wide state of the try-me (demo) mode.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// The one instance.
        /// </summary>
        public static ApplicationData Instance { get; } = new ApplicationData();

        /// <summary>
        /// True while the app runs signed in to the demo account.
        /// </summary>
        public bool InTryMeMode { get; set; }

        /// <summary>
        /// The date the demo data is built around ("today" in try-me mode); the sign-in sets it from the server.
        /// </summary>
        public DateTime TryMeDateNow { get; set; } = DateTime.Today;
    }
}
