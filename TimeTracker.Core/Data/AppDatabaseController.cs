/*
 * Keeps the local store of synced rows and the bookkeeping a sync needs. Every read and write
 * opens its own connection through Open, which runs the schema script once per instance and loads
 * the app parameters; AppDataContext uses the internal static helpers for its own queries. A sync
 * takes the pending rows from GetPendingTransitions, sends them, then hands the server's reply and
 * that same list to ApplySyncData, which settles the uploaded rows, replaces the server-owned rows
 * and stamps LastSync in one transaction. Clear and ApplySyncData reload the parameters and raise
 * DataChanged, as the data context's writes also do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using TimeTracker.Data;
using Weltador.Uma.Data;
using Weltador.Uma.Framework;
using Weltador.Uma.Utility;

namespace TimeTracker.Core.Services
{
    /// <summary>
    /// The app's local SQLite database (TimeTracker.db3 in the settings' data folder, schema from
    /// the embedded Schema.sql). One instance serves IAppDatabaseController, IDatabaseController,
    /// IDataContextProvider and IAppsDataContextProvider.
    /// </summary>
    public class AppDatabaseController : IAppDatabaseController
    {
        #region Members

        /// <summary>
        /// The row types kept in the database, one table each.
        /// </summary>
        public static readonly Type[] RowTypes =
        {
            typeof(AppParameterRow), typeof(EmpDailyScheduleRow), typeof(TimePersDiaryClockingRow), typeof(TimePersDiaryResultRow),
            typeof(TimeRegNotesRow), typeof(HolidayRequestRow), typeof(ProjectTransactionRow), typeof(WorkOrderCodingRow),
            typeof(TimeBalanceValueRow), typeof(AbsenceLimitRow), typeof(ProjectRow), typeof(WorkOrderRow), typeof(WageCodeRow),
            typeof(AbsenceTypeRow)
        };

        /// <summary>
        /// Rows in these states still hold a local change or a refused one: GetPendingTransitions
        /// uploads them, and ApplySyncData neither deletes them nor lets the server's copy
        /// overwrite them, so an Error row is sent again on the next sync.
        /// </summary>
        private const string PendingStates = "('Created', 'Modified', 'Deleted', 'Error')";

        private readonly ILogger _logger;
        private readonly ISettings _settings;
        private readonly IModelDisplayNameProvider _displayNames;
        /// <summary>
        /// Lets concurrent first calls to Open run the schema script only once for this instance; a
        /// new instance runs it again on the existing file.
        /// </summary>
        private readonly object _schemaLock = new object();
        private bool _schemaReady;

        #endregion

        public AppDatabaseController(ILogger logger, ISettings settings, IModelDisplayNameProvider displayNames)
        {
            _logger = logger;
            _settings = settings;
            _displayNames = displayNames;
        }

        public event EventHandler DataChanged;

        public string DatabasePath => Path.Combine(_settings.DataFolder, "TimeTracker.db3");

        /// <summary>
        /// True once a sync has stored LastSync; Clear deletes SyncInfo, so it turns false again.
        /// Each read opens a connection.
        /// </summary>
        public bool IsInitialized => LastSyncTime.HasValue;

        public DateTime? LastSyncTime
        {
            get
            {
                using (var connection = Open())
                {
                    var value = Scalar(connection, "SELECT Value FROM SyncInfo WHERE Name = 'LastSync'") as string;
                    // The stored text must match RowMapper.DateFormat exactly, otherwise
                    // ParseExact throws a FormatException.
                    return value == null ? (DateTime?)null : DateTime.ParseExact(value, RowMapper.DateFormat, CultureInfo.InvariantCulture);
                }
            }
        }

        public AppDataContext CreateDataContext()
        {
            return new AppDataContext(this);
        }

        /// <summary>
        /// Lets callers that hold only IDataContextProvider get the same AppDataContext.
        /// </summary>
        IDataContext IDataContextProvider.CreateDataContext()
        {
            return CreateDataContext();
        }

        #region Sync

        public IList<TransitionData> GetPendingTransitions()
        {
            var transitions = new List<TransitionData>();
            using (var connection = Open())
            {
                foreach (var type in RowTypes)
                {
                    // One list for all tables, ordered first by the position of the type in
                    // RowTypes, then by RowId.
                    transitions.AddRange(ReadRows(connection, type, $"SELECT * FROM {RowMapper.TableName(type)} WHERE SyncState IN {PendingStates} ORDER BY RowId")
                        .Select(r => ToTransition((SyncedRowBase)r)));
                }
            }
            return transitions;
        }

        /// <summary>
        /// Reads "errors" (objects with table, rowId and message) and "tables" (table name to an
        /// array of row objects) from the reply; either one may be missing and then counts as
        /// empty. The uploaded list must be the one that was sent.
        /// </summary>
        public void ApplySyncData(JsonObject data, IList<TransitionData> uploaded)
        {
            var errors = (data["errors"] as JsonArray ?? new JsonArray()).Select(e => e.AsObject()).ToList();
            var tables = data["tables"] as JsonObject ?? new JsonObject();
            using (var connection = Open())
            {
                Execute(connection, "BEGIN");
                foreach (var t in uploaded)
                {
                    // An uploaded row is refused when an error names its table and RowId.
                    var error = errors.FirstOrDefault(e => (string)e["table"] == t.TableName && (long)e["rowId"] == t.RowId);
                    if (error != null)
                    {
                        // The refused row stays local as Error with the server's message, so its
                        // reason can be shown and the row is sent again.
                        Execute(connection, $"UPDATE {t.TableName} SET SyncState = 'Error', SyncMessage = @message WHERE RowId = @id", ("@message", (string)error["message"]), ("@id", t.RowId));
                    }
                    else
                    {
                        // An accepted row is dropped; if the server returns it in tables, the loop
                        // below inserts it as Current. For example, a Created row with RowId 5 is
                        // deleted here and comes back from tables[...] row 5 as Current.
                        DeleteRow(connection, t.RowType, t.RowId);
                    }
                }
                foreach (var type in RowTypes)
                {
                    var table = RowMapper.TableName(type);
                    // Every row without a local change goes, so a table that the reply leaves out
                    // keeps only its pending rows.
                    Execute(connection, $"DELETE FROM {table} WHERE SyncState NOT IN {PendingStates}");
                    // Each column is read from the JSON property of the same name; SyncState is
                    // forced to Current and SyncMessage to null.
                    foreach (var row in (tables[table] as JsonArray ?? new JsonArray()).Select(r => r.AsObject()))
                    {
                        // A row still changed locally wins over the server's copy until it is synced.
                        Insert(connection, "INSERT OR IGNORE", table, RowMapper.Columns(type).ToDictionary(p => p.Name,
                            p => p.Name == "SyncState" ? "Current" : p.Name == "SyncMessage" ? DBNull.Value : RowMapper.FromJson(row[p.Name], p.PropertyType)));
                    }
                }
                // This stamp is what makes IsInitialized true.
                Execute(connection, "INSERT OR REPLACE INTO SyncInfo (Name, Value) VALUES ('LastSync', @now)", ("@now", RowMapper.ToDb(DateTime.Now)));
                Execute(connection, "COMMIT");
            }
            // Runs after COMMIT, so the parameters come from the AppParameter rows the server just
            // sent.
            LoadParameters();
            _logger?.Log($"Sync applied: {uploaded.Count} changes sent, {errors.Count} refused", MessageType.Info);
            // Listeners such as the app object re-check IsInitialized on this event.
            RaiseDataChanged();
        }

        #endregion

        #region Clear

        /// <summary>
        /// Empties every row table and SyncInfo, so IsInitialized turns false, and loads an empty
        /// parameter set, so AppParameterExtensions falls back to its defaults.
        /// </summary>
        public void Clear()
        {
            using (var connection = Open())
            {
                foreach (var type in RowTypes)
                {
                    Execute(connection, $"DELETE FROM {RowMapper.TableName(type)}");
                }
                Execute(connection, "DELETE FROM SyncInfo");
            }
            AppParameterExtensions.Load(new AppParameterRow[0]);
            RaiseDataChanged();
        }

        #endregion

        #region Helpers

        internal void RaiseDataChanged()
        {
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens a connection; the first call creates the schema and loads the app parameters.
        /// </summary>
        internal SqliteConnection Open()
        {
            // Creates the data folder on each open, so a first run with an empty folder works.
            Directory.CreateDirectory(_settings.DataFolder);
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DatabasePath }.ToString());
            connection.Open();
            lock (_schemaLock)
            {
                if (!_schemaReady)
                {
                    using (var stream = typeof(AppDatabaseController).Assembly.GetManifestResourceStream("TimeTracker.Core.Data.Schema.sql"))
                    using (var reader = new StreamReader(stream))
                    {
                        Execute(connection, reader.ReadToEnd());
                    }
                    // Must be set before LoadParameters: that call opens a second connection on
                    // the same thread, re-enters this lock (Monitor allows it) and now skips the
                    // script instead of recursing.
                    _schemaReady = true;
                    LoadParameters();
                }
            }
            return connection;
        }

        private void LoadParameters()
        {
            AppParameterExtensions.Load(CreateDataContext().GetAll<AppParameterRow>());
        }

        /// <summary>
        /// Writes the row; verb is INSERT, or INSERT OR REPLACE to overwrite the row with the same RowId.
        /// </summary>
        internal static void InsertRow(SqliteConnection connection, RowBase row, string verb = "INSERT")
        {
            Insert(connection, verb, RowMapper.TableName(row.GetType()), RowMapper.Values(row, false));
        }

        internal static void DeleteRow(SqliteConnection connection, Type rowType, long rowId)
        {
            Execute(connection, $"DELETE FROM {RowMapper.TableName(rowType)} WHERE RowId = @id", ("@id", rowId));
        }

        private static void Insert(SqliteConnection connection, string verb, string table, IDictionary<string, object> values)
        {
            var names = values.Keys.ToList();
            // Keys become unquoted column names and the values positional parameters; for keys
            // RowId and Name with verb INSERT this gives "INSERT INTO table (RowId, Name) VALUES
            // (@p0, @p1)".
            Execute(connection, $"{verb} INTO {table} ({string.Join(", ", names)}) VALUES ({string.Join(", ", names.Select((n, i) => "@p" + i))})",
                names.Select((n, i) => ("@p" + i, values[n])).ToArray());
        }

        private static void Execute(SqliteConnection connection, string sql, params (string Name, object Value)[] parameters)
        {
            using (var command = Command(connection, sql, parameters))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows of the given type that the query selects.
        /// </summary>
        internal static List<object> ReadRows(SqliteConnection connection, Type rowType, string sql, params (string Name, object Value)[] parameters)
        {
            var rows = new List<object>();
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(RowMapper.Read(rowType, reader));
                }
            }
            return rows;
        }

        internal static object Scalar(SqliteConnection connection, string sql, params (string Name, object Value)[] parameters)
        {
            using (var command = Command(connection, sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, (string Name, object Value)[] parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var p in parameters)
            {
                // A null value is passed as DBNull, which SQLite stores as NULL.
                command.Parameters.AddWithValue(p.Name, p.Value ?? DBNull.Value);
            }
            return command;
        }

        private TransitionData ToTransition(SyncedRowBase row)
        {
            var type = row.GetType();
            // The description uses the display name when the provider has one, otherwise the table
            // name, followed by the row's AccountDate, or by DateFrom for a holiday request, in
            // the current culture's short date pattern.
            var name = _displayNames != null && _displayNames.TryGetEntityDisplayName(type, out var displayName) ? displayName : RowMapper.TableName(type);
            var date = (row as IDayRow)?.AccountDate ?? (row as HolidayRequestRow)?.DateFrom;
            // Created rows become Created, Deleted rows become Deleted, and both Modified and
            // Error rows are sent as Modified.
            return new TransitionData
            {
                TableName = RowMapper.TableName(type),
                RowType = type,
                RowId = row.RowId,
                Operation = row.SyncState == SynchronizationState.Created ? TransitionOperation.Created
                    : row.SyncState == SynchronizationState.Deleted ? TransitionOperation.Deleted : TransitionOperation.Modified,
                Values = RowMapper.Values(row, true),
                Message = row.SyncMessage,
                Description = date.HasValue ? $"{name} {date.Value:d}" : name
            };
        }

        #endregion
    }
}
