/*
 * Adapts the app's database controller and the session's sync service to IDataHandler. Data
 * contexts and pending transitions come straight from the controller, and the last sync event
 * comes from the sync service. Data-change and sync events from both sources are re-raised as the
 * single Changed event, with this handler as sender.
 */
using System;
using System.Collections.Generic;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using Weltador.Uma.Data;
using Weltador.Uma.Services.Sync;

namespace TimeTracker.Core.Services
{
    /// <summary>
    /// IDataHandler over the app's database controller and the session's sync service.
    /// </summary>
    public class DataHandler : IDataHandler
    {
        private readonly IAppDatabaseController _db;
        private readonly SyncService _syncService;

        public DataHandler(IAppDatabaseController db, SyncService syncService)
        {
            _db = db;
            _syncService = syncService;
            // The original event args pass through unchanged. Both subscriptions are made once, in
            // the constructor, and are never removed here.
            _db.DataChanged += (s, e) => Changed?.Invoke(this, e);
            _syncService.SyncEvent += (s, e) => Changed?.Invoke(this, e);
        }

        public event EventHandler Changed;

        public SyncEventArgs LastSyncEvent => _syncService.LastEvent;

        public AppDataContext CreateDataContext()
        {
            return _db.CreateDataContext();
        }

        public IList<TransitionData> GetPendingTransitions()
        {
            return _db.GetPendingTransitions();
        }
    }
}
