// Stand-in for Android.Views.TextAlignment (Android host API)
namespace Android.Views
{
    /// <summary>
    /// Text alignment of a view.
    /// </summary>
    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6
    }
}
