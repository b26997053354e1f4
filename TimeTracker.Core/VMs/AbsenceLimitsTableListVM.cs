using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TimeTracker.Data;
using TimeTracker.Localisation;
using Strings = TimeTracker.Localisation.Resources;

namespace TimeTracker.Core.VMs
{
    /// <summary>
    /// The absence limits as a table: one row per absence type with its entitlement, approved,
    /// requested and remaining days. Without limits it holds one empty row, since the table needs
    /// one.
    /// </summary>
    public class AbsenceLimitsTableListVM
    {
        private static readonly string[] Fields = { "Entitlement", "Approved", "Requested", "Remaining" };
        private readonly List<string[]> _rows;

        public AbsenceLimitsTableListVM(IEnumerable<AbsenceLimitRow> limits)
        {
            _rows = limits.Select(i => new[] { i.AbsenceTypeName, Days(i.Entitlement), Days(i.Approved), Days(i.Requested), Days(i.Remaining) }).ToList();
            if (_rows.Count == 0)
            {
                _rows.Add(new[] { "-" });
            }
        }

        public int Columns => Fields.Length + 1;

        public IEnumerable<string[]> DataSource => _rows;

        /// <summary>
        /// "Absence types", then the fields' display names (the field name where none is given).
        /// </summary>
        public IEnumerable<TableListCellDefinition> Headers
        {
            get
            {
                var names = new LocalisedStrings();
                return new[] { Strings.AbsenceTypes }.Concat(Fields.Select(i => names.TryGetEntityAttributeDisplayName(typeof(AbsenceLimitRow), i, out var name) ? name : i))
                    .Select(i => new TableListCellDefinition { Contents = i }).ToList();
            }
        }

        public IEnumerable<TableListCellDefinition> GetRowContents(int index)
        {
            return _rows[index].Select(i => new TableListCellDefinition { Contents = i }).ToList();
        }

        private static string Days(double value)
        {
            return value.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}
