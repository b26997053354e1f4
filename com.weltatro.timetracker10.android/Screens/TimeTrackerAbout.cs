/*
 * Supplies the shared About screen with the TimeTracker app name, its about-screen icon, an icon
 * tint from the umaBarColor resource and the about text.
 */
namespace com.weltatro.timetracker10.android.Screens
{
    using Android.App;
    using Weltador.Uma.Framework.UI.Activities;
    using com.weltatro.timetracker10.android;
    using TimeTracker.Localisation;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.Support.V4.Content;

	[Activity(Label = "TimeTrackerAbout")]
	class TimeTrackerAbout : About
	{
		protected override string AppName { get { return TimeTracker.Localisation.Resources.TimeTracker; } }
		protected override int? AppIcon { get { return Resource.Drawable.TT_About_TimeTracker; } }

		protected override Color? AppIconColorFilter
		{
			get
			{
				// The tint is read with this activity as context and rebuilt on every read.
				return new Color(ContextCompat.GetColor(this, Resource.Color.umaBarColor));
			}
		}
		protected override string AboutText
		{
			get
			{
				return "";
			}
		}
	}
}
