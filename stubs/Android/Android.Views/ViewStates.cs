// Stand-in for Android.Views.ViewStates (Android host API)
namespace Android.Views
{
    /// <summary>
    /// Visibility: Invisible keeps its space, Gone leaves the layout.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }
}
