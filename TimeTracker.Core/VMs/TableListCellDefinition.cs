namespace TimeTracker.Core.VMs
{
    /// <summary>
    /// The text of one table cell.
    /// </summary>
    public class TableListCellDefinition
    {
        public string Contents { get; set; }
    }
}
