using Weltador.Uma.Framework;

namespace TimeTracker.Interfaces
{
    /// <summary>
    /// The TimeTracker app object: it owns the current container (Resolver.Handler) and the
    /// session (CurrentSession, sign-in, LogoutAsync).
    /// </summary>
    public interface ITimeTrackerApp : IResolverHandler, ISessionManager
    {
    }
}
