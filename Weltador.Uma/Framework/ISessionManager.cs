using System.Threading.Tasks;
using Weltador.Uma.Services.Sync;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// What the framework screens (Login, SyncMonitor, ChangePasswordDialog) ask of the app object
    /// that owns the session.
    /// </summary>
    public interface ISessionManager
    {
        /// <summary>
        /// The current session, or null when nobody is signed in.
        /// </summary>
        UserSession CurrentSession { get; }

        /// <summary>
        /// The sync service of the current session, or null.
        /// </summary>
        SyncService SyncService { get; }

        /// <summary>
        /// The server's message while it asks for a new password, otherwise null.
        /// </summary>
        string PasswordChangeMessage { get; }

        /// <summary>
        /// Signs in; returns null when a session started, otherwise the reason of the refusal.
        /// </summary>
        Task<string> LoginAsync(string serverUrl, string userName, string password);

        /// <summary>
        /// Signs in to the server's demo account and switches try-me mode on; returns as LoginAsync.
        /// </summary>
        Task<string> TryMeAsync(string serverUrl);

        /// <summary>
        /// Sets a new password for the user signing in; returns null when the server accepted it,
        /// otherwise its reason.
        /// </summary>
        Task<string> ChangePasswordAsync(string newPassword);

        Task LogoutAsync();
    }
}
