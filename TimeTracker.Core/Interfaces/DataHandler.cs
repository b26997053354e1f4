using System;
using System.Collections.Generic;
using TimeTracker.Core.Data;
using TimeTracker.Core.Interfaces;
using Weltador.Uma.Data;
using Weltador.Uma.Services.Sync;

namespace TimeTracker.Core.Services
{
    /// <summary>
    /// IDataHandler over the app's database controller and the session's sync service (set
    /// SyncService once the session has one).
    /// </summary>
    public class DataHandler : IDataHandler
    {
        private readonly IAppDatabaseController _db;
        private SyncService _syncService;

        public DataHandler(IAppDatabaseController db)
        {
            _db = db;
            _db.DataChanged += (s, e) => Changed?.Invoke(this, e);
        }

        public event EventHandler Changed;

        public SyncService SyncService
        {
            get
            {
                return _syncService;
            }
            set
            {
                if (_syncService != null)
                {
                    _syncService.SyncEvent -= HandleSyncEvent;
                }
                _syncService = value;
                if (_syncService != null)
                {
                    _syncService.SyncEvent += HandleSyncEvent;
                }
            }
        }

        public SyncEventArgs LastSyncEvent => _syncService?.LastEvent;

        public AppDataContext CreateDataContext()
        {
            return _db.CreateDataContext();
        }

        public IList<TransitionData> GetPendingTransitions()
        {
            return _db.GetPendingTransitions();
        }

        private void HandleSyncEvent(object sender, SyncEventArgs e)
        {
            Changed?.Invoke(this, e);
        }
    }
}
