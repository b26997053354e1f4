/*
 * Fixed English texts for the sign-in, about, sync-monitor and change-password screens; each
 * property returns the same literal on every read, with no localisation lookup.
 */
namespace Weltador.Uma.Framework.UI
{
    /// <summary>
    /// The strings of the framework's session screens: Login, About, SyncMonitor and the
    /// change-password dialog.
    /// </summary>
    public static class SessionStrings
    {
        public static string ServerUrl => "Server address";
        public static string UserName => "User name";
        public static string Password => "Password";
        public static string SignIn => "Sign in";
        public static string TryMe => "Try me";
        public static string TryMeHint => "If this is your first time running the application you may connect to our demo server to try it out.";
        public static string Version => "Version";
        public static string NotSynced => "Not synchronized yet";
        public static string Syncing => "Synchronizing";
        public static string SyncFinished => "Synchronized";
        public static string SyncFailed => "Sync failed";
        public static string LastSync => "Last sync";
        public static string Never => "never";
        public static string PendingChanges => "Pending changes";
        public static string NoPendingChanges => "No pending changes";
        public static string SyncNow => "Sync now";
        public static string ChangePassword => "Change password";
        public static string NewPassword => "New password";
        /// <summary>
        /// Hint of the dialog's second field; its text must equal the first field's text before the
        /// server is asked.
        /// </summary>
        public static string RepeatPassword => "Repeat the new password";
        /// <summary>
        /// Shown in the change-password dialog's error line when the two entries differ, with no
        /// server call.
        /// </summary>
        public static string PasswordsDiffer => "The passwords do not match.";
        /// <summary>
        /// Label of the dialog's confirm button; its Cancel label comes from the shared UI
        /// resources instead.
        /// </summary>
        public static string Ok => "OK";
    }
}
