// Stand-in for Android.Media.AudioManager (Android host API); the app imports Android.Media
namespace Android.Media
{
    /// <summary>
    /// Sound settings; no member is used.
    /// </summary>
    public class AudioManager : Java.Lang.Object
    {
    }
}
