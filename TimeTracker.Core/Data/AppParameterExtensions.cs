using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TimeTracker.Data;

namespace TimeTracker.Core.Data
{
    /// <summary>
    /// The app parameters the server sent with the last sync: feature switches, the calendar
    /// range and first day of week, and which row types may be edited. The database controller
    /// loads them when it opens the database and after each sync.
    /// </summary>
    public static class AppParameterExtensions
    {
        #region Names

        public const string TimeBalancesEnabled = "TimeBalancesEnabled";
        public const string AbsenceRequestsEnabled = "AbsenceRequestsEnabled";
        public const string AbsenceLimitsEnabled = "AbsenceLimitsEnabled";
        public const string ProjectReportingEnabled = "ProjectReportingEnabled";
        public const string WorkOrderReportingEnabled = "WorkOrderReportingEnabled";
        public const string CalendarStart = "CalendarStartDate";
        public const string CalendarEnd = "CalendarEndDate";
        public const string CalendarFirstDayOfWeek = "CalendarStartDayOfWeek";
        public const string EditableRowTypes = "EditableRowTypes";

        #endregion

        private static Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// Replaces the parameters with the given rows.
        /// </summary>
        public static void Load(IEnumerable<AppParameterRow> rows)
        {
            _values = rows.GroupBy(r => r.Name).ToDictionary(g => g.Key, g => g.Last().Value);
        }

        public static string GetValue(string name)
        {
            return _values.TryGetValue(name, out var value) ? value : null;
        }

        public static bool IsTimeBalancesEnabled => IsOn(TimeBalancesEnabled);
        public static bool IsAbsenceRequestsEnabled => IsOn(AbsenceRequestsEnabled);
        public static bool IsAbsenceLimitsEnabled => IsOn(AbsenceLimitsEnabled);
        public static bool IsProjectReportingEnabled => IsOn(ProjectReportingEnabled);
        public static bool IsWorkOrderReportingEnabled => IsOn(WorkOrderReportingEnabled);

        /// <summary>
        /// First day of the calendar; without parameters the first day of last month.
        /// </summary>
        public static DateTime CalendarStartDate => GetDate(CalendarStart) ?? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);

        /// <summary>
        /// Last day of the calendar; without parameters the last day of next month.
        /// </summary>
        public static DateTime CalendarEndDate => GetDate(CalendarEnd) ?? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(2).AddDays(-1);

        public static DayOfWeek CalendarStartDayOfWeek => Enum.TryParse(GetValue(CalendarFirstDayOfWeek), out DayOfWeek day) ? day : DayOfWeek.Monday;

        /// <summary>
        /// True when the server lets the employee edit rows of this type (its table name, the type
        /// name without "Row", is in EditableRowTypes).
        /// </summary>
        public static bool IsRecordTypeEditable(Type rowType)
        {
            return (GetValue(EditableRowTypes) ?? "").Split(',').Select(s => s.Trim()).Contains(RowMapper.TableName(rowType));
        }

        private static bool IsOn(string name)
        {
            return string.Equals(GetValue(name), "TRUE", StringComparison.OrdinalIgnoreCase);
        }

        private static DateTime? GetDate(string name)
        {
            return DateTime.TryParseExact(GetValue(name), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;
        }
    }
}
