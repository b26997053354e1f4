// Stand-in for Android.Gestures.Gesture (Android host API)
namespace Android.Gestures
{
    /// <summary>
    /// A performed stroke, kept as its overall movement (dx, dy) in pixels.
    /// </summary>
    public class Gesture : Java.Lang.Object
    {
        internal Gesture(float dx, float dy)
        {
            Dx = dx;
            Dy = dy;
        }

        internal float Dx { get; }

        internal float Dy { get; }

        public float Length => (float)System.Math.Sqrt(Dx * Dx + Dy * Dy);
    }
}
