/*
 * Builds the app object through a Unity container and answers session events by changing the root
 * screen. Create registers app-wide services first, then registers the app as a container
 * singleton and resolves it. The constructor then gets its container, navigation, database, logger
 * and settings from those registrations. Overrides add UI controller registrations once a session
 * is initialized. When data is ready, because the session was already initialized or a sync has
 * finished, the user is sent to the main activity.
 */
using System.Threading.Tasks;
using Android.App;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Activities;
using Weltador.Uma.Framework.UI.Dialogs;
using Weltador.Uma.Services.Sync;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Services;
using Weltador.Uma.Utility;
using Microsoft.Practices.Unity;
using TimeTracker.Core;
using TimeTracker.Core.Interfaces;
using TimeTracker.Core.Services;
using TimeTracker.Interfaces;
using TimeTracker.Localisation;
using com.weltatro.timetracker10.android.Screens;
using com.weltatro.timetracker10.android.Services;

namespace com.weltatro.timetracker10.android
{
    class TimeTrackerApplication : TimeTrackerAppBase
    {
        private readonly ILogger _logger;
        private readonly IAppDatabaseController _db;
        private readonly INavigationService _navigationService;

        /// <summary>
        /// Order matters here: the dependencies must be registered before Resolve, because the
        /// constructor needs them.
        /// </summary>
        public static ITimeTrackerApp Create(Application application)
        {
            var appContainer = new UnityContainer();
            OnRegisterApplicationDependencies(application, appContainer);

            // ContainerControlledLifetimeManager keeps one app instance for the container's life.
            appContainer.RegisterType<ITimeTrackerApp, TimeTrackerApplication>(new ContainerControlledLifetimeManager());

            return appContainer.Resolve<ITimeTrackerApp>();
        }

        public TimeTrackerApplication(IUnityContainer container, INavigationService navigationService, IAppDatabaseController db, ILogger logger, ISettings appSettings)
            : base(container, db, logger, appSettings)
        {
            this._logger = logger;
            this._db     = db;
            _navigationService = navigationService;
        }

        static void OnRegisterApplicationDependencies(Application application, IUnityContainer appContainer)
        {
            // Logging is set up first, so the logger can be passed to everything created after it.
            var logManager = LoggerManager.Instance;

            appContainer.RegisterLoggerManager(logManager);
            logManager.AddDefaultLoggingFolder();
            logManager.AddLogger(new InsightsPerfLogger(logManager.Insights));

            var logger = logManager.Logger;

            // Any exception that nothing else catches in the app domain is passed to the logger.
            System.AppDomain.CurrentDomain.UnhandledException += (s, e) => { logger.HandleUnhandledException(e); };
            logger.Log("Application Started", MessageType.Info);

            var perfLogger = new LoggerPerfLogger(logger);
            appContainer.RegisterInstance<IPerfLogger>(perfLogger);

            var settings = AppDataSettings.Current;
            appContainer.RegisterInstance<ISettings>(settings);

            // One database controller is registered under three interfaces, so each of them
            // resolves to the same object.
            var db = new AppDatabaseController(logger, settings, new LocalisedStrings());
            appContainer.RegisterInstance<IAppDatabaseController>(db);
            appContainer.RegisterInstance<IDatabaseController>(db);
            appContainer.RegisterInstance<IDataContextProvider>(db);

            var activityService = new ActivityService(application);
            appContainer.RegisterInstance<IActivityService>(activityService);

            // DialogService is created on first resolve and reused after that.
            appContainer.RegisterType<IDialogService, DialogService>(new ContainerControlledLifetimeManager());
            var navigationService = new NavigationService(application);
            appContainer.RegisterInstance<INavigationService>(navigationService);
        }

        protected override void OnRegisterSessionDependencies(IUnityContainer sessionContainer)
        {
            base.OnRegisterSessionDependencies(sessionContainer);
        }

        protected override void OnRegisterInitializedDependencies(IUnityContainer initializedContainer)
        {
            base.OnRegisterInitializedDependencies(initializedContainer);
            // The same AppUiController type serves the UI controller, summary definition
            // controller and lookup service interfaces.
            initializedContainer.RegisterType<Weltador.Uma.Framework.UI.IUiController, AppUiController>(new ContainerControlledLifetimeManager());
            initializedContainer.RegisterType<Weltador.Uma.UI.Summaries.ISummaryDefController, AppUiController>(new ContainerControlledLifetimeManager());
            initializedContainer.RegisterType<ILookupService, AppUiController>(new ContainerControlledLifetimeManager());

            var navigationService = initializedContainer.Resolve<INavigationService>();
            // The app navigation menu is set up only once an initialized session's dependencies
            // exist.
            navigationService.AppNavigationMenu = new Menu();
        }

        protected override void OnSessionReady()
        {
            base.OnSessionReady();

            // If DB is already initialized, then continue with initialization.
            if (this.CurrentSession.IsInitialized)
            {
                this.OnDataReady();
            }
            else
            {
                // An uninitialized database goes to the sync monitor first. Data readiness then
                // follows from the Finished sync event in OnSyncEvent.
                _navigationService.NavigateToRoot<SyncMonitor>();
            }
        }

        protected override void OnSessionUninitialized()
        {
            base.OnSessionUninitialized();

            _navigationService.NavigateToRoot<SyncMonitor>();
        }

        protected override void OnSessionEnded()
        {
            base.OnSessionEnded();
            
            // The login screen is opened with a parameter built from a null logout reason.
            var logoutParam = LoginNavParam.FromLogoutReason(null);
            _navigationService.NavigateToRoot<TimeTrackerLogin, LoginNavParam>(logoutParam);
        }

        protected override void OnSyncEvent(SyncService syncService, SyncEventArgs e)
        {
            base.OnSyncEvent(syncService, e);

            // Only a finished sync leads on to the main screen; other sync events go only to the
            // base handler.
            if (e.EventType == SyncEventType.Finished)
            {                
                this.OnDataReady();
            }
        }        

        /// <summary>
        /// Makes MainActivity the root and then calls ExportDatabase, whose return value is not
        /// used. In this class ExportDatabase returns null.
        /// </summary>
        protected void OnDataReady()
        {
            _navigationService.NavigateToRoot<MainActivity>();

            this.ExportDatabase();
        }

        public override System.Threading.Tasks.Task ExportDatabase()
        {
            return null;
        }

        protected override Task<ChangePasswordDialogResult> ShowChangePasswordDialogAsync(string message)
        {
            // Shows the change-password dialog for this app object.
            return ChangePasswordDialog.Show(this);
        }
    }
}
