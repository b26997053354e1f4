// Stand-in for Android.Content.PM.ScreenOrientation (Android host API)
namespace Android.Content.PM
{
    /// <summary>
    /// Requested screen orientation of an activity.
    /// </summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }
}
