// Stand-in for Android.Widget.Orientation (Android host API)
namespace Android.Widget
{
    /// <summary>
    /// Direction a LinearLayout stacks its children in.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }
}
