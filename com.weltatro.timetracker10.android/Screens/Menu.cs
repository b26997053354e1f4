/*
 * Defines the app's navigation targets and its side menu. NavigationLocations holds one static
 * location per screen activity, which screens such as DayDetails pass to the navigation service.
 * Menu injects the app and the navigation service from its constructor, fills the menu header with
 * the app name, version and a tinted icon, and adds three items: sync monitor, about and logout.
 * Each item's OnSelected lambda uses the injected navigation service when the item is picked.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using com.weltatro.timetracker10.android.Screens;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.UI.Controls;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using TimeTracker.Interfaces;
using TimeTracker.Localisation;
using Weltador.Uma.Framework.UI.Activities;
using Weltador.Uma.UI;

namespace com.weltatro.timetracker10.android.Screens
{
	public static class NavigationLocations
	{
		/// <summary>
		/// Each entry is built once, when the class is first used, and is shared by every caller.
		/// </summary>
		public static readonly NavigationLocation DayDetails = NavigationLocation.FromActivity<DayDetailsActivity>();
		public static readonly NavigationLocation AbsenceRequest = NavigationLocation.FromActivity<Screens.Forms.AbsenceRequest>();
		public static readonly NavigationLocation ProjectHours = NavigationLocation.FromActivity<Screens.Forms.ProjectHours>();
		public static readonly NavigationLocation WorkOrderHours = NavigationLocation.FromActivity<Screens.Forms.WorkOrderHours>();
		public static readonly NavigationLocation ProjectHoursList = NavigationLocation.FromActivity<Screens.SummaryList.ProjectHoursList>();
		public static readonly NavigationLocation WorkOrderHoursList = NavigationLocation.FromActivity<Screens.SummaryList.WorkOrderHoursList>();
		public static readonly NavigationLocation AbsenceRequestList = Weltador.Uma.UI.Services.NavigationLocation.FromActivity<Screens.SummaryList.AbsenceRequestList>();
		public static readonly NavigationLocation About = NavigationLocation.FromActivity<TimeTrackerAbout>();
		public static readonly NavigationLocation TimeRegNotes = NavigationLocation.FromActivity<Screens.TimeRegNotes>();
		public static readonly NavigationLocation WageCodeHours = NavigationLocation.FromActivity<Screens.WageCodeHours>();
		public static readonly NavigationLocation Clockings = NavigationLocation.FromActivity<Screens.Forms.Clockings>();
		public static readonly NavigationLocation DayBalances = NavigationLocation.FromActivity<Screens.DayBalances>();
		public static readonly NavigationLocation ViewAbsenceLimits = NavigationLocation.FromActivity<Screens.ViewAbsenceLimits>();
	}

	class Menu : NavigationMenu
	{
		#region Declarations & Constructors

		#region injected services

		ITimeTrackerApp _app;
		INavigationService _navigationService;

		#endregion injected services

		#endregion Declarations & Constructors

		#region virtual properties -> Android.Support.V7.Widget.Toolbar
		/// <summary>
		/// Defaults to the static DefaultHeaderLayout; static fields are initialised before any
		/// instance initialiser runs, so the value is ready here.
		/// </summary>
		public override int HeaderLayout { get; set; } = DefaultHeaderLayout;
		#endregion virtual properties -> Android.Support.V7.Widget.Toolbar

		#region constructors

		public Menu()
		{
			// BuildUp runs Initialize through its [InjectionMethod] attribute, so _app and
			// _navigationService are set before any menu item can be selected.
			Resolver.BuildUp(this);
		}

		#endregion constructors

		#region methods

		[InjectionMethod]
		public void Initialize(ITimeTrackerApp app, INavigationService navigationService)
		{
			_app = app;
			_navigationService = navigationService;
		}
		#endregion public/protected methods

		protected override Color? AppIconColorFilter
		{
			get
			{
				// A new Color is built from the colour resource on each read, using the
				// application context rather than a view's context.
				return new Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.umaCommonBlueColor));
			}
		}

		#region private methods
		protected override void PrepareHeaderData(View headerView)
		{
			// The base fills its part of the header first; the name, version and icon views are
			// set afterwards.
			base.PrepareHeaderData(headerView);

			var appInfo = headerView.Context.ApplicationInfo;
			var appIcon = AppIcon ?? appInfo.Icon;
			var packageInfo = headerView.Context.PackageManager.GetPackageInfo(headerView.Context.PackageName, 0);

			((TextView)headerView.FindViewById(Resource.Id.umaAppNameTextView)).Text = TimeTracker.Localisation.Resources.TimeTracker;

			((TextView)headerView.FindViewById(Resource.Id.umaAppVersionTextView)).Text = Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName;

			var iconView = (ImageView)headerView.FindViewById(Resource.Id.umaAppIconImageView);
			iconView.SetImageResource(Resource.Drawable.TT_AppIcon);

			if (AppIconColorFilter != null)
			{
				iconView.SetColorFilter(AppIconColorFilter.Value);
			}
		}

		protected override void PrepareMenu(List<MenuItem> menuItems)
		{
			menuItems.Add(new MenuItem(Weltador.Uma.UI.Properties.Resources.SyncMonitor)
			{
				Icon = Resource.Drawable.uma_icon_update_lightgy,
				OnSelected = (MenuItem item, IMenuItem menuItem) => _navigationService.NavigateTo<Weltador.Uma.Framework.UI.Activities.SyncMonitor>(),
			});

			menuItems.Add(new MenuItem(Weltador.Uma.UI.Properties.Resources.About)
			{
				Icon = Resource.Drawable.TT_About,
				OnSelected = (MenuItem item, IMenuItem menuItem) => _navigationService.NavigateTo<TimeTrackerAbout>(),
			});
			menuItems.Add(new MenuItem(TimeTracker.Localisation.Resources.Logout)
			{
				Icon = Resource.Drawable.TT_Logout,
				OnSelected = (MenuItem item, IMenuItem menuItem) =>
				{
					// LogoutAsync is started but not awaited, so the login screen opens while
					// logout may still be running.
					_app.LogoutAsync();
					// NavigateToRoot makes the login screen the root, unlike the plain NavigateTo
					// used by the other two items.
					_navigationService.NavigateToRoot<TimeTrackerLogin>();
				},
			});
		}

		/// <summary>
		/// Read by the HeaderLayout initialiser above.
		/// </summary>
		private static int DefaultHeaderLayout = Resource.Layout.TimeTrackerAndroidRightHeader;
		#endregion private methods

	}
}
