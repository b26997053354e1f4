using Weltador.Uma.Framework;

namespace TimeTracker.Core.Interfaces
{
    /// <summary>
    /// The app's local database: the framework's database controller and the app's data-context
    /// provider in one.
    /// </summary>
    public interface IAppDatabaseController : IDatabaseController, IAppsDataContextProvider
    {
    }
}
