/*
 * Shows the session's sync status and pending changes and keeps them current while the screen is
 * in front. OnCreate builds the views once. OnResume takes the current sync service from the app
 * object, subscribes to its SyncEvent and to the database's DataChanged, and refreshes. OnPause
 * drops both subscriptions, so a paused screen gets no updates. Each event reposts Refresh to the
 * UI thread, which rebuilds the whole display from the service's last event and the database's
 * pending list. Resuming with a session that is not yet initialized starts a sync.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Data;
using Weltador.Uma.Services;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.UI.Controls;

namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The sync monitor: the state and message of the session's sync, the time of the last sync,
    /// the pending changes (a tap runs the edit action TransitionEditMapper holds for the row
    /// type) and a sync-now button. A session without synced data starts its sync here.
    /// </summary>
    [Activity(Label = "SyncMonitor")]
    public class SyncMonitor : UmaActivity
    {
        #region Fields

        private ISessionManager _app;
        private IDatabaseController _db;
        /// <summary>
        /// Taken anew in each OnResume; null when the app has no sync service.
        /// </summary>
        private SyncService _syncService;
        private TextView _state;
        private TextView _message;
        private TextView _lastSync;
        private LinearLayout _pending;
        private Button _syncNow;

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = Weltador.Uma.UI.Properties.Resources.SyncMonitor;
            _app = (ISessionManager)Resolver.Handler;
            _db = Resolver.Resolve<IDatabaseController>();
            var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
            _state = new TextView(this);
            _message = new TextView(this);
            _lastSync = new TextView(this);
            _syncNow = new Button(this) { Text = SessionStrings.SyncNow };
            // Does nothing without a sync service; Refresh also disables the button then and while
            // a sync runs.
            _syncNow.Click += (sender, e) => _syncService?.SyncAsync();
            _pending = new LinearLayout(this) { Orientation = Orientation.Vertical };
            layout.AddView(_state);
            layout.AddView(_message);
            layout.AddView(_lastSync);
            layout.AddView(_syncNow);
            layout.AddView(new TextView(this) { Text = SessionStrings.PendingChanges });
            layout.AddView(_pending);
            var scroll = new ScrollView(this);
            scroll.AddView(layout);
            SetContentView(scroll);
        }

        #region Lifecycle

        protected override void OnResume()
        {
            base.OnResume();
            _syncService = _app.SyncService;
            if (_syncService != null)
            {
                _syncService.SyncEvent += HandleChange;
            }
            // Paired with the removals in OnPause; one handler serves both the sync service and
            // the database.
            _db.DataChanged += HandleChange;
            Refresh();
            // A session without synced data gets its first sync at once, so the user can watch it
            // run here.
            if (_app.CurrentSession != null && !_app.CurrentSession.IsInitialized)
            {
                _syncService.SyncAsync();
            }
        }

        protected override void OnPause()
        {
            if (_syncService != null)
            {
                _syncService.SyncEvent -= HandleChange;
            }
            _db.DataChanged -= HandleChange;
            base.OnPause();
        }

        #endregion

        #region Display

        private void HandleChange(object sender, EventArgs e)
        {
            // The events may arrive on the sync's worker thread, so Refresh is moved to the UI
            // thread before any view is touched.
            RunOnUiThread(Refresh);
        }

        private void Refresh()
        {
            var last = _syncService?.LastEvent;
            // Order of checks: a running sync first; then, with no event yet, whether the database
            // was ever synced; otherwise failed or finished from the last event. Example: no event
            // and a LastSyncTime set shows finished.
            _state.Text = _syncService != null && _syncService.IsSyncing ? SessionStrings.Syncing
                : last == null ? (_db.LastSyncTime.HasValue ? SessionStrings.SyncFinished : SessionStrings.NotSynced)
                : last.EventType == SyncEventType.Failed ? SessionStrings.SyncFailed : SessionStrings.SyncFinished;
            _message.Text = last?.Message;
            _message.Visibility = string.IsNullOrEmpty(last?.Message) ? ViewStates.Gone : ViewStates.Visible;
            // "g" is the current culture's short date and short time pattern.
            _lastSync.Text = $"{SessionStrings.LastSync}: {(_db.LastSyncTime.HasValue ? _db.LastSyncTime.Value.ToString("g") : SessionStrings.Never)}";
            _syncNow.Enabled = _syncService != null && !_syncService.IsSyncing;
            // The list is rebuilt from scratch on each refresh, so changes that were sent or
            // dropped disappear.
            _pending.RemoveAllViews();
            var transitions = _db.GetPendingTransitions();
            if (transitions.Count == 0)
            {
                // The placeholder line is shown only when nothing waits for the sync.
                _pending.AddView(new TextView(this) { Text = SessionStrings.NoPendingChanges });
            }
            foreach (var transition in transitions)
            {
                _pending.AddView(CreatePendingView(transition));
            }
        }

        /// <summary>
        /// One pending change: its description and operation, and the server's message if it
        /// refused the change.
        /// </summary>
        private View CreatePendingView(TransitionData transition)
        {
            var text = $"{transition.Description} ({transition.Operation})";
            var view = new TextView(this) { Text = string.IsNullOrEmpty(transition.Message) ? text : text + Environment.NewLine + transition.Message };
            // When GetAction returns null for the row type, the tap does nothing.
            view.Click += (sender, e) => TransitionEditMapper.GetAction(transition)?.Execute(transition);
            return view;
        }

        #endregion
    }
}
