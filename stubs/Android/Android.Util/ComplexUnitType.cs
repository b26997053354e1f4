// Stand-in for Android.Util.ComplexUnitType (Android host API)
namespace Android.Util
{
    /// <summary>
    /// Units of a dimension.
    /// </summary>
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }
}
