// Stand-in for Android.Util.TypedValue (Android host API)
namespace Android.Util
{
    /// <summary>
    /// Dimension conversion.
    /// </summary>
    public class TypedValue : Java.Lang.Object
    {
        /// <summary>
        /// Converts a dimension in the given unit to pixels.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }
}
