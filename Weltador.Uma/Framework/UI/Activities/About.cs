/*
 * Builds the About screen in code as one vertical column: the icon, the app name, the version line
 * and the about text. Subclasses fill these by overriding the virtual properties. The defaults
 * give the app's own untinted icon, an empty name line and no about text.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Weltador.Uma.UI.Controls;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The About screen: the app's name, icon and version, and its about text when it has one.
    /// </summary>
    public class About : UmaActivity
    {
        public override bool ShowNavigationMenu => false;

        protected virtual string AppName => null;

        protected virtual int? AppIcon => null;

        protected virtual Color? AppIconColorFilter => null;

        protected virtual string AboutText => "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = UmaStrings.About;
            var layout = new LinearLayout(this) { Orientation = Orientation.Vertical };
            // A null AppIcon falls back to the application's own icon, and a null filter leaves it
            // untinted.
            layout.AddView(AppBranding.CreateIcon(this, AppIcon, AppIconColorFilter));
            layout.AddView(new TextView(this) { Text = AppName });
            layout.AddView(new TextView(this) { Text = $"{SessionStrings.Version} {AppBranding.VersionName(this)}" });
            // The about line is added only for a non-empty text, so the default "" adds no empty
            // row.
            if (!string.IsNullOrEmpty(AboutText))
            {
                layout.AddView(new TextView(this) { Text = AboutText });
            }
            SetContentView(layout);
        }
    }
}
