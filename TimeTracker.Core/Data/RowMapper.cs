using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Weltador.Uma.Data;

namespace TimeTracker.Core.Data
{
    /// <summary>
    /// Maps rows to tables: a row type's table is its name without "Row", its columns are its
    /// public settable properties. Dates are stored as ISO text, enums by name, bools as 0/1.
    /// </summary>
    internal static class RowMapper
    {
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        private static readonly Dictionary<Type, PropertyInfo[]> _columns = new Dictionary<Type, PropertyInfo[]>();

        public static string TableName(Type rowType)
        {
            return rowType.Name.EndsWith("Row") ? rowType.Name.Substring(0, rowType.Name.Length - 3) : rowType.Name;
        }

        public static PropertyInfo[] Columns(Type rowType)
        {
            lock (_columns)
            {
                if (!_columns.TryGetValue(rowType, out var columns))
                {
                    columns = rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.CanRead).ToArray();
                    _columns[rowType] = columns;
                }
                return columns;
            }
        }

        /// <summary>
        /// The value as stored in a column (and sent to the server).
        /// </summary>
        public static object ToDb(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
                case Enum e: return e.ToString();
                case bool b: return b ? 1L : 0L;
                default: return value;
            }
        }

        /// <summary>
        /// A column value converted to the property's type.
        /// </summary>
        public static object FromDb(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
            {
                return t == type && type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (t == typeof(DateTime)) return DateTime.ParseExact((string)value, DateFormat, CultureInfo.InvariantCulture);
            if (t.IsEnum) return value is string s ? Enum.Parse(t, s) : Enum.ToObject(t, Convert.ToInt32(value));
            if (t == typeof(bool)) return Convert.ToInt64(value) != 0;
            return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value of a JSON field, as stored in a column of the given property type.
        /// </summary>
        public static object FromJson(JsonNode node, Type type)
        {
            if (node == null) return DBNull.Value;
            var t = Nullable.GetUnderlyingType(type) ?? type;
            var v = node.AsValue();
            if (t == typeof(bool)) return v.GetValue<bool>() ? 1L : 0L;
            if (t == typeof(double)) return v.GetValue<double>();
            if (t == typeof(long) || t == typeof(int)) return v.GetValue<long>();
            if (t.IsEnum && !(v.TryGetValue<string>(out _))) return Enum.ToObject(t, v.GetValue<int>()).ToString();
            return v.GetValue<string>();
        }

        public static object Read(Type rowType, SqliteDataReader reader)
        {
            var row = Activator.CreateInstance(rowType);
            foreach (var p in Columns(rowType))
            {
                p.SetValue(row, FromDb(reader[p.Name], p.PropertyType));
            }
            return row;
        }

        /// <summary>
        /// The row's values by column name, as stored (SyncState and SyncMessage left out when
        /// forServer is set).
        /// </summary>
        public static Dictionary<string, object> Values(RowBase row, bool forServer)
        {
            var values = new Dictionary<string, object>();
            foreach (var p in Columns(row.GetType()))
            {
                if (forServer && (p.Name == "SyncState" || p.Name == "SyncMessage")) continue;
                var raw = p.GetValue(row);
                values[p.Name] = forServer && (raw == null || raw is bool) ? raw : ToDb(raw);
            }
            return values;
        }
    }
}
