// Stand-in for Android.Animation.Animator (Android host API); the app imports Android.Animation
namespace Android.Animation
{
    /// <summary>
    /// Base of property animators; no member is used.
    /// </summary>
    public abstract class Animator : Java.Lang.Object
    {
    }
}
