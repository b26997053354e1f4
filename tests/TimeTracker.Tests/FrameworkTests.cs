using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Host;
using Android.OS;
using Android.Widget;
using Prism.Events;
using Unity;
using Unity.Lifetime;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Controls;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Services;
using Weltador.Uma.Utility;
using Xunit;
using MenuItem = Weltador.Uma.UI.Controls.MenuItem;

namespace TimeTracker.Tests
{
    /// <summary>
    /// The framework core: container and BuildUp as the app sets them up, and navigation, action-bar items and the
    /// drawer between two small UmaActivities in the device.
    /// </summary>
    [Collection("Device")]
    public class FrameworkTests
    {
        [Fact]
        public void BuildUpCallsInjectionMethodWithRegisteredServices()
        {
            using var device = new Device();
            var container = StartApp(device);
            var session = container.CreateChildContainer();
            session.RegisterInstance<IEventAggregator>(new EventAggregator());
            Resolver.Handler = new Handler(session);

            var screen = new First();
            Resolver.BuildUp(screen);

            Assert.Same(container.Resolve<INavigationService>(), screen.Navigation);
            Assert.IsType<DialogService>(screen.Dialogs);
            Assert.Same(LoggerManager.Instance.Logger, screen.Logger);
            Assert.NotNull(screen.Events);
        }

        [Fact]
        public void NavigationMovesBetweenScreensAndHandsOverTheParameter()
        {
            using var device = new Device();
            var navigation = StartApp(device).Resolve<INavigationService>();

            navigation.NavigateToRoot<First>();
            device.Settle();
            navigation.NavigateTo(NavigationLocation.FromActivity<Second>());
            device.Settle();
            Assert.Equal(new[] { typeof(First), typeof(Second) }, device.Activities.Select(a => a.GetType()));

            device.Back();
            Assert.IsType<First>(device.CurrentActivity);

            navigation.NavigateTo<Second>();
            device.Settle();
            navigation.NavigateToRoot<First, string>("from root");
            device.Settle();
            var root = Assert.IsType<First>(Assert.Single(device.Activities));
            Assert.Equal("from root", root.NavParam);
        }

        [Fact]
        public void ActionBarItemAndDrawerEntryRunOnSelected()
        {
            using var device = new Device();
            var navigation = StartApp(device).Resolve<INavigationService>();
            navigation.AppNavigationMenu = new TestMenu(navigation);
            navigation.NavigateToRoot<First>();
            device.Settle();
            var first = (First)device.CurrentActivity;

            device.Menu("Add");
            Assert.Equal(1, first.Added);
            first.AddItem.Enabled = false;
            Assert.Throws<System.InvalidOperationException>(() => device.Menu("Add"));

            device.Menu(Weltador.Uma.UI.Properties.Resources.Menu);
            device.Pick("Second screen");
            Assert.IsType<Second>(device.CurrentActivity);
        }

        /// <summary>
        /// Registers the application services as TimeTrackerApplication.Create does and sets the resolver.
        /// </summary>
        private static IUnityContainer StartApp(Device device)
        {
            device.Start<Splash>();
            PlatformServicesAndroid.Initialize();
            var container = new UnityContainer();
            var logManager = LoggerManager.Instance;
            container.RegisterLoggerManager(logManager);
            logManager.AddDefaultLoggingFolder();
            logManager.AddLogger(new InsightsPerfLogger(logManager.Insights));
            container.RegisterInstance<IPerfLogger>(new LoggerPerfLogger(logManager.Logger));
            container.RegisterInstance<IActivityService>(new ActivityService(device.Application));
            container.RegisterType<IDialogService, DialogService>(new ContainerControlledLifetimeManager());
            container.RegisterInstance<INavigationService>(new NavigationService(device.Application));
            Resolver.Handler = new Handler(container);
            return container;
        }

        private class Handler : IResolverHandler
        {
            public Handler(IUnityContainer container)
            {
                CurrentContainer = container;
            }

            public IUnityContainer CurrentContainer { get; }
        }

        [Activity(NoHistory = true)]
        public class Splash : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Finish();
            }
        }

        public class First : UmaActivity
        {
            public INavigationService Navigation { get; private set; }

            public IDialogService Dialogs { get; private set; }

            public ILogger Logger { get; private set; }

            public IEventAggregator Events { get; private set; }

            public object NavParam { get; private set; }

            public int Added { get; private set; }

            public ActionMenuItem AddItem { get; private set; }

            [Microsoft.Practices.Unity.InjectionMethod]
            public void Initialize(INavigationService navigation, IDialogService dialogs, ILogger logger, IEventAggregator events)
            {
                Navigation = navigation;
                Dialogs = dialogs;
                Logger = logger;
                Events = events;
            }

            /// <summary>
            /// Declared without override, as the app's screens do.
            /// </summary>
            public void OnNavigateTo(object navParam)
            {
                NavParam = navParam;
            }

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                SetContentView(new TextView(this) { Text = "first" });
                AddItem = new ActionMenuItem("Add", null) { OnSelected = (item, platformItem) => Added++ };
                AddActionMenuItem(AddItem);
            }
        }

        public class Second : UmaActivity
        {
            public override bool ShowNavigationMenu => false;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                SetContentView(new TextView(this) { Text = "second" });
            }
        }

        private class TestMenu : NavigationMenu
        {
            private readonly INavigationService _navigation;

            public TestMenu(INavigationService navigation)
            {
                _navigation = navigation;
            }

            protected override void PrepareMenu(List<MenuItem> menuItems)
            {
                menuItems.Add(new MenuItem("Second screen") { OnSelected = (item, platformItem) => _navigation.NavigateTo<Second>() });
            }
        }
    }
}
