namespace Weltador.Uma.Data
{
    /// <summary>
    /// Access to the rows of the local database that the framework needs without knowing the app's
    /// row types.
    /// </summary>
    public interface IDataContext
    {
        /// <summary>
        /// The row of type T with the given RowId, or null.
        /// </summary>
        T Find<T>(long rowId) where T : RowBase, new();
    }
}
