using System;
using System.Collections.Generic;
using TimeTracker.Core.Data;
using Weltador.Uma.Data;
using Weltador.Uma.Services.Sync;

namespace TimeTracker.Core.Interfaces
{
    /// <summary>
    /// The data side the calendar view models load from: data contexts over the local database,
    /// the pending local changes and the state of the last sync.
    /// </summary>
    public interface IDataHandler
    {
        /// <summary>
        /// Raised after a local write or a sync changed the data, and on each sync event; may come
        /// from a worker thread.
        /// </summary>
        event EventHandler Changed;

        /// <summary>
        /// The last event of the session's sync, or null before the first sync.
        /// </summary>
        SyncEventArgs LastSyncEvent { get; }

        AppDataContext CreateDataContext();

        /// <summary>
        /// The local changes waiting for the next sync, with the server's message on refused ones.
        /// </summary>
        IList<TransitionData> GetPendingTransitions();
    }
}
