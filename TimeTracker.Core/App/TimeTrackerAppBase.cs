using System;
using System.Threading;
using System.Threading.Tasks;
using Prism.Events;
using TimeTracker.Core.Auth;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Services;
using TimeTracker.Interfaces;
using TimeTracker.Localisation;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.Data;
using Weltador.Uma.Framework.Profiles;
using Weltador.Uma.Framework.Security;
using Weltador.Uma.Framework.UI.Dialogs;
using Weltador.Uma.Services;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.UI.Model;
using Weltador.Uma.Utility;

namespace TimeTracker.Core
{
    /// <summary>
    /// The app object under TimeTrackerApplication: signs in and out, keeps the session (saved in
    /// the data folder, so a restart finds it) and three containers — the app's, the session's
    /// (from sign-in) and the initialized one (once a sync filled the database). The current
    /// container is the deepest one that exists. The hooks tell the app where to go.
    /// </summary>
    public abstract class TimeTrackerAppBase : ITimeTrackerApp
    {
        #region Fields

        private readonly IUnityContainer _appContainer;
        private readonly IAppDatabaseController _db;
        private readonly ILogger _logger;
        private readonly ISettings _settings;
        private readonly SynchronizationContext _uiContext;
        private IUnityContainer _sessionContainer;
        private IUnityContainer _initializedContainer;
        private UserSession _session;
        private bool _restored;
        private (string ServerUrl, string UserName, string Password) _signingIn;

        #endregion

        protected TimeTrackerAppBase(IUnityContainer container, IAppDatabaseController db, ILogger logger, ISettings appSettings)
        {
            _appContainer = container;
            _db = db;
            _logger = logger;
            _settings = appSettings;
            _uiContext = SynchronizationContext.Current;
            _db.DataChanged += HandleDataChanged;
        }

        #region Properties

        public IUnityContainer CurrentContainer
        {
            get
            {
                RestoreSession();
                return _initializedContainer ?? _sessionContainer ?? _appContainer;
            }
        }

        public UserSession CurrentSession
        {
            get
            {
                RestoreSession();
                return _session;
            }
        }

        public SyncService SyncService { get; private set; }

        public string PasswordChangeMessage { get; private set; }

        #endregion

        #region Sign-in and logout

        public Task<string> LoginAsync(string serverUrl, string userName, string password)
        {
            return SignInAsync(serverUrl, userName, password, false);
        }

        public Task<string> TryMeAsync(string serverUrl)
        {
            return SignInAsync(serverUrl, TryMeAccount.UserName, TryMeAccount.Password, true);
        }

        public async Task<string> ChangePasswordAsync(string newPassword)
        {
            var result = await SessionClient.ChangePasswordAsync(_signingIn.ServerUrl, _signingIn.UserName, _signingIn.Password, newPassword);
            if (!result.Succeeded)
            {
                return result.Message;
            }
            _signingIn.Password = newPassword;
            return null;
        }

        /// <summary>
        /// Ends the session: the containers, the saved session and the local data go.
        /// </summary>
        public Task LogoutAsync()
        {
            EndSession();
            UserSession.Delete(_settings.DataFolder);
            _db.Clear();
            ApplicationData.Instance.InTryMeMode = false;
            _logger?.Log("Session ended", MessageType.Info);
            OnSessionEnded();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Signs in (asking for a new password when the server wants one), starts the session and
        /// its first sync; returns null, or the reason of the refusal.
        /// </summary>
        private async Task<string> SignInAsync(string serverUrl, string userName, string password, bool tryMe)
        {
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrEmpty(password))
            {
                return $"{Resources.UserNameLabel}, {Resources.PasswordLabel}: {Resources.ValidationRequired}";
            }
            var result = await SessionClient.LoginAsync(serverUrl, userName, password);
            if (result.Succeeded && result.MustChangePassword)
            {
                _signingIn = (serverUrl, userName, password);
                PasswordChangeMessage = result.Message;
                var dialogResult = await ShowChangePasswordDialogAsync(result.Message);
                PasswordChangeMessage = null;
                if (dialogResult == null || !dialogResult.Changed)
                {
                    return result.Message;
                }
                result = await SessionClient.LoginAsync(serverUrl, userName, _signingIn.Password);
            }
            if (!result.Succeeded)
            {
                return result.Message;
            }
            _settings.ServerUrl = serverUrl;
            ApplicationData.Instance.InTryMeMode = tryMe;
            ApplicationData.Instance.TryMeDateNow = result.DemoDate ?? DateTime.Today;
            _db.Clear();
            var session = new UserSession
            {
                ServerUrl = serverUrl,
                UserName = userName,
                EmployeeName = result.EmployeeName,
                Token = result.Token,
                TryMeDate = tryMe ? result.DemoDate : null
            };
            session.Save(_settings.DataFolder);
            _restored = true;
            StartSession(session);
            _logger?.Log("Signed in as " + userName, MessageType.Info);
            OnSessionReady();
            SyncService.SyncAsync();
            return null;
        }

        #endregion

        #region Session and containers

        /// <summary>
        /// On first use, takes up the session saved by an earlier run of the app.
        /// </summary>
        private void RestoreSession()
        {
            if (_restored)
            {
                return;
            }
            _restored = true;
            var session = UserSession.Load(_settings.DataFolder);
            if (session != null)
            {
                ApplicationData.Instance.InTryMeMode = session.TryMeDate.HasValue;
                ApplicationData.Instance.TryMeDateNow = session.TryMeDate ?? DateTime.Today;
                StartSession(session);
            }
        }

        private void StartSession(UserSession session)
        {
            _session = session;
            _session.IsInitialized = _db.IsInitialized;
            SyncService = new SyncService(_db, session.ServerUrl, session.Token);
            SyncService.SyncEvent += HandleSyncEvent;

            _sessionContainer = _appContainer.CreateChildContainer();
            _sessionContainer.RegisterInstance<IAppsDataContextProvider>(_db);
            _sessionContainer.RegisterInstance(SyncService);
            _sessionContainer.RegisterInstance<IDataHandler>(new DataHandler(_db, SyncService));
            _sessionContainer.RegisterInstance<IEventAggregator>(new EventAggregator());
            _sessionContainer.RegisterInstance<IUiMetaModel>(new UiMetaModel(new LocalisedStrings()));
            _sessionContainer.RegisterInstance<IRoamingProfile>(new RoamingProfile());
            _sessionContainer.RegisterInstance<IPermissions>(new AllowAllPermissions());
            _sessionContainer.RegisterInstance<IUpdateHandler>(new UpdateHandler());
            OnRegisterSessionDependencies(_sessionContainer);
            if (_session.IsInitialized)
            {
                InitializeSession();
            }
        }

        private void InitializeSession()
        {
            _initializedContainer = _sessionContainer.CreateChildContainer();
            OnRegisterInitializedDependencies(_initializedContainer);
        }

        private void EndSession()
        {
            if (SyncService != null)
            {
                SyncService.SyncEvent -= HandleSyncEvent;
            }
            _initializedContainer?.Dispose();
            _sessionContainer?.Dispose();
            _initializedContainer = _sessionContainer = null;
            SyncService = null;
            _session = null;
        }

        /// <summary>
        /// A sync that filled the database initializes the session; the app hears each event on
        /// the UI thread.
        /// </summary>
        private void HandleSyncEvent(object sender, SyncEventArgs e)
        {
            RunOnUiThread(() =>
            {
                if (sender != SyncService)
                {
                    return;
                }
                if (e.EventType == SyncEventType.Finished && _initializedContainer == null)
                {
                    _session.IsInitialized = true;
                    InitializeSession();
                }
                OnSyncEvent(SyncService, e);
            });
        }

        /// <summary>
        /// When the database lost its data while the session was initialized, it must be synced again.
        /// </summary>
        private void HandleDataChanged(object sender, EventArgs e)
        {
            if (_initializedContainer == null || _db.IsInitialized)
            {
                return;
            }
            RunOnUiThread(() =>
            {
                _initializedContainer.Dispose();
                _initializedContainer = null;
                _session.IsInitialized = false;
                OnSessionUninitialized();
            });
        }

        private void RunOnUiThread(Action action)
        {
            if (_uiContext == null || _uiContext == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                _uiContext.Post(state => action(), null);
            }
        }

        #endregion

        #region Hooks

        /// <summary>
        /// Called when the session container exists and holds the base's registrations.
        /// </summary>
        protected virtual void OnRegisterSessionDependencies(IUnityContainer sessionContainer)
        {
        }

        /// <summary>
        /// Called when the initialized container exists (the database holds synced data).
        /// </summary>
        protected virtual void OnRegisterInitializedDependencies(IUnityContainer initializedContainer)
        {
        }

        /// <summary>
        /// After sign-in; CurrentSession.IsInitialized tells whether data is there yet.
        /// </summary>
        protected virtual void OnSessionReady()
        {
        }

        protected virtual void OnSessionUninitialized()
        {
        }

        protected virtual void OnSessionEnded()
        {
        }

        protected virtual void OnSyncEvent(SyncService syncService, SyncEventArgs e)
        {
        }

        /// <summary>
        /// Runs once the data is ready; the app overrides it.
        /// </summary>
        public virtual Task ExportDatabase()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks the user for a new password (ChangePasswordDialog.Show) while signing in.
        /// </summary>
        protected virtual Task<ChangePasswordDialogResult> ShowChangePasswordDialogAsync(string message)
        {
            return ChangePasswordDialog.Show(this);
        }

        #endregion
    }
}
