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

        /// <summary>
        /// True from the Started event until the Finished or Failed one.
        /// </summary>
        public bool IsSyncing => LastEvent?.EventType == SyncEventType.Started;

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
            Raise(SyncEventType.Started, null);
            string failure = null;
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
                if (ok)
                {
                    _db.ApplySyncData(body, pending);
                }
                else
                {
                    failure = (string)body["message"] ?? "The server refused the sync.";
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            Raise(failure == null ? SyncEventType.Finished : SyncEventType.Failed, failure);
            return failure == null;
        }

        private void Raise(SyncEventType type, string message)
        {
            LastEvent = new SyncEventArgs(type, message);
            SyncEvent?.Invoke(this, LastEvent);
        }
    }
}
