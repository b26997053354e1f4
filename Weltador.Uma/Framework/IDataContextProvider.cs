using Weltador.Uma.Data;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// Creates data contexts over the local database.
    /// </summary>
    public interface IDataContextProvider
    {
        IDataContext CreateDataContext();
    }
}
