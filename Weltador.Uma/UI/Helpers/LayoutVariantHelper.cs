using Android.App;
using Weltador.Uma.UI.Model;

namespace Weltador.Uma.UI.Helpers
{
    /// <summary>
    /// Picks the layout variant for an orientation: "Regular" for portrait, "Wide" for landscape; without a desired
    /// orientation the screen's current one counts.
    /// </summary>
    public static class LayoutVariantHelper
    {
        public const string Regular = "Regular";
        public const string Wide = "Wide";

        public static string GetFormLayoutVariant(Orientation? desiredOrientation)
        {
            return GetVariant(desiredOrientation);
        }

        public static string GetSummaryDefLayoutVariant(Orientation? desiredOrientation)
        {
            return GetVariant(desiredOrientation);
        }

        private static string GetVariant(Orientation? desiredOrientation)
        {
            var metrics = Application.Context.Resources.DisplayMetrics;
            var orientation = desiredOrientation ?? (metrics.WidthPixels > metrics.HeightPixels ? Orientation.Landscape : Orientation.Portrait);
            return orientation == Orientation.Landscape ? Wide : Regular;
        }
    }
}
