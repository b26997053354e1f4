using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Weltador.Uma.Framework;

namespace Weltador.Uma.Services.Sync
{
    /// <summary>
    /// Synchronises the local database with the server: uploads the rows changed locally and
    /// downloads the employee's data, which replaces the synced rows. Raises SyncEvent with
    /// Started, then Finished or Failed (with the server's or the connection's message); after a
    /// failure the pending rows stay pending.
    /// </summary>
    public class SyncService
    {
        private readonly IDatabaseController _db;
        private readonly string _serverUrl;
        private readonly string _token;

        public SyncService(IDatabaseController db, string serverUrl, string token)
        {
            _db = db;
            _serverUrl = serverUrl;
            _token = token;
        }

        public event EventHandler<SyncEventArgs> SyncEvent;

        public bool IsSyncing { get; private set; }

        /// <summary>
        /// The last event raised, or null before the first sync.
        /// </summary>
        public SyncEventArgs LastEvent { get; private set; }

        /// <summary>
        /// Runs one sync; returns false when it failed. A call while a sync runs does nothing.
        /// </summary>
        public async Task<bool> SyncAsync()
        {
            if (IsSyncing)
            {
                return false;
            }
            IsSyncing = true;
            Raise(SyncEventType.Started, null);
            try
            {
                var pending = _db.GetPendingTransitions();
                var changes = new JsonArray(pending.Select(t => (JsonNode)new JsonObject
                {
                    ["table"] = t.TableName,
                    ["rowId"] = t.RowId,
                    ["operation"] = t.Operation.ToString(),
                    ["values"] = new JsonObject(t.Values.Select(v => new System.Collections.Generic.KeyValuePair<string, JsonNode>(v.Key, JsonValue.Create(v.Value))))
                }).ToArray());
                var (ok, body) = await SessionClient.PostAsync(_serverUrl, "api/sync", new JsonObject { ["token"] = _token, ["changes"] = changes });
                if (!ok)
                {
                    IsSyncing = false;
                    Raise(SyncEventType.Failed, (string)body["message"] ?? "The server refused the sync.");
                    return false;
                }
                _db.ApplySyncData(body, pending);
            }
            catch (Exception e)
            {
                IsSyncing = false;
                Raise(SyncEventType.Failed, e.Message);
                return false;
            }
            IsSyncing = false;
            Raise(SyncEventType.Finished, null);
            return true;
        }

        private void Raise(SyncEventType type, string message)
        {
            LastEvent = new SyncEventArgs(type, message);
            SyncEvent?.Invoke(this, LastEvent);
        }
    }
}
