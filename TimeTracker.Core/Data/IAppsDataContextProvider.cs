using TimeTracker.Core.Data;
using Weltador.Uma.Framework;

namespace TimeTracker.Core.Interfaces
{
    /// <summary>
    /// The app's side of IDataContextProvider: the same provider, giving the app's typed data
    /// context. The database controller serves both names, so injecting either reaches it.
    /// </summary>
    public interface IAppsDataContextProvider : IDataContextProvider
    {
        new AppDataContext CreateDataContext();
    }
}
