using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using TimeTracker.Core.Services;
using TimeTracker.Data;
using Weltador.Uma.Data;

namespace TimeTracker.Core.Data
{
    /// <summary>
    /// Typed queries and writes over the local database. Writes mark the row for the next sync:
    /// an insert as Created, an update as Modified (a Created row stays Created), a delete as
    /// Deleted (a Created row is removed at once). Queries leave out rows pending deletion unless
    /// asked for them.
    /// </summary>
    public class AppDataContext : IDataContext
    {
        private readonly AppDatabaseController _db;

        internal AppDataContext(AppDatabaseController db)
        {
            _db = db;
        }

        #region Queries

        public IList<T> GetAll<T>(bool includeDeleted = false) where T : SyncedRowBase, new()
        {
            return Query<T>(includeDeleted ? "" : "WHERE SyncState <> 'Deleted'");
        }

        /// <summary>
        /// The rows whose AccountDate lies in [from, to] (dates only).
        /// </summary>
        public IList<T> GetForDays<T>(DateTime from, DateTime to, bool includeDeleted = false) where T : SyncedRowBase, IDayRow, new()
        {
            return Query<T>("WHERE AccountDate >= @from AND AccountDate <= @to" + (includeDeleted ? "" : " AND SyncState <> 'Deleted'"),
                ("@from", RowMapper.ToDb(from.Date)), ("@to", RowMapper.ToDb(to.Date)));
        }

        public IList<T> GetForDay<T>(DateTime day, bool includeDeleted = false) where T : SyncedRowBase, IDayRow, new()
        {
            return GetForDays<T>(day, day, includeDeleted);
        }

        public T Find<T>(long rowId) where T : RowBase, new()
        {
            return Query<T>("WHERE RowId = @id", ("@id", rowId)).FirstOrDefault();
        }

        /// <summary>
        /// The plan and state of one day, or null when the server sent none for it.
        /// </summary>
        public EmpDailyScheduleRow GetSchedule(DateTime day)
        {
            return GetForDay<EmpDailyScheduleRow>(day).FirstOrDefault();
        }

        private IList<T> Query<T>(string where, params (string Name, object Value)[] parameters) where T : RowBase, new()
        {
            using (var connection = _db.Open())
            {
                return AppDatabaseController.ReadRows(connection, typeof(T), $"SELECT * FROM {RowMapper.TableName(typeof(T))} {where} ORDER BY RowId", parameters).Cast<T>().ToList();
            }
        }

        #endregion

        #region Writes

        /// <summary>
        /// Adds the row as Created; it gets the next free RowId of its table.
        /// </summary>
        public void Insert<T>(T row) where T : SyncedRowBase
        {
            if (row is IDayRow dayRow)
            {
                dayRow.AccountDate = dayRow.AccountDate.Date;
            }
            using (var connection = _db.Open())
            {
                row.RowId = (long)AppDatabaseController.Scalar(connection, $"SELECT IFNULL(MAX(RowId), 0) + 1 FROM {RowMapper.TableName(row.GetType())}");
                row.SyncState = SynchronizationState.Created;
                row.SyncMessage = null;
                AppDatabaseController.InsertRow(connection, row);
            }
            _db.RaiseDataChanged();
        }

        /// <summary>
        /// Saves the row's values; it becomes Modified unless it is still Created.
        /// </summary>
        public void Update<T>(T row) where T : SyncedRowBase
        {
            if (row.SyncState != SynchronizationState.Created)
            {
                row.SyncState = SynchronizationState.Modified;
            }
            row.SyncMessage = null;
            using (var connection = _db.Open())
            {
                AppDatabaseController.InsertRow(connection, row, "INSERT OR REPLACE");
            }
            _db.RaiseDataChanged();
        }

        /// <summary>
        /// Marks the row Deleted until the next sync; a row not yet synced is removed at once.
        /// </summary>
        public void Delete<T>(T row) where T : SyncedRowBase
        {
            using (var connection = _db.Open())
            {
                if (row.SyncState == SynchronizationState.Created)
                {
                    AppDatabaseController.DeleteRow(connection, row.GetType(), row.RowId);
                }
                else
                {
                    row.SyncState = SynchronizationState.Deleted;
                    row.SyncMessage = null;
                    AppDatabaseController.InsertRow(connection, row, "INSERT OR REPLACE");
                }
            }
            _db.RaiseDataChanged();
        }

        #endregion
    }
}
