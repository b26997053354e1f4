using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The app icon of the Login and About screens (96 dp square), tinted with the app's colour filter.
    /// </summary>
    internal static class AppBranding
    {
        public static ImageView CreateIcon(Context context, int? icon, Color? colorFilter)
        {
            var size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 96, context.Resources.DisplayMetrics);
            var view = new ImageView(context) { LayoutParameters = new LinearLayout.LayoutParams(size, size) };
            view.SetImageResource(icon ?? context.ApplicationInfo.Icon);
            if (colorFilter != null)
            {
                view.SetColorFilter(colorFilter.Value);
            }
            return view;
        }
    }
}
