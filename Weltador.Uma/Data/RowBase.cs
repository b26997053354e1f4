namespace Weltador.Uma.Data
{
    /// <summary>
    /// Base of every row kept in the local database. RowId is the row's key in its table.
    /// </summary>
    public abstract class RowBase
    {
        public long RowId { get; set; }
    }
}
