// Stand-in for Android.Views.Animations.TranslateAnimation (Android host API)
namespace Android.Views.Animations
{
    /// <summary>
    /// Moves a view by deltas.
    /// </summary>
    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
        }
    }
}
