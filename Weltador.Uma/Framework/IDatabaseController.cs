using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Weltador.Uma.Data;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// The local database as the session and the sync service see it: the pending changes, the
    /// data downloaded by a sync, the time of the last sync, clearing and exporting.
    /// </summary>
    public interface IDatabaseController
    {
        /// <summary>
        /// Raised after the data changed: a local write or a finished sync.
        /// </summary>
        event EventHandler DataChanged;

        /// <summary>
        /// True once a sync has filled the database.
        /// </summary>
        bool IsInitialized { get; }

        DateTime? LastSyncTime { get; }

        /// <summary>
        /// The rows created, modified or deleted locally since the last sync.
        /// </summary>
        IList<TransitionData> GetPendingTransitions();

        /// <summary>
        /// Replaces the synced data with the server's answer ("tables": name → rows; "errors": the
        /// refused changes with table, rowId and message). Rows come back with state current; a
        /// refused change keeps its row in state error with the server's message.
        /// </summary>
        void ApplySyncData(JsonObject data, IList<TransitionData> uploaded);

        /// <summary>
        /// Deletes all data (logout).
        /// </summary>
        void Clear();
    }
}
