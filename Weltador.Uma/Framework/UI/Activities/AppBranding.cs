using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The app icon, tinted with the app's colour filter, and the app version, as the Login and About screens and
    /// the drawer's header show them.
    /// </summary>
    internal static class AppBranding
    {
        /// <summary>
        /// A 96 dp square view of the icon.
        /// </summary>
        public static ImageView CreateIcon(Context context, int? icon, Color? colorFilter)
        {
            var size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 96, context.Resources.DisplayMetrics);
            var view = new ImageView(context) { LayoutParameters = new LinearLayout.LayoutParams(size, size) };
            ShowIcon(view, icon, colorFilter);
            return view;
        }

        /// <summary>
        /// Shows the icon (the app's own when null) in the view.
        /// </summary>
        public static void ShowIcon(ImageView view, int? icon, Color? colorFilter)
        {
            view.SetImageResource(icon ?? view.Context.ApplicationInfo.Icon);
            if (colorFilter != null)
            {
                view.SetColorFilter(colorFilter.Value);
            }
        }

        public static string VersionName(Context context)
        {
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }
    }
}
