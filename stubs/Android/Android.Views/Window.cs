// Stand-in for Android.Views.Window (Android host API)
using Android.Graphics.Drawables;

namespace Android.Views
{
    /// <summary>
    /// The window of an activity or dialog: placement and background.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public Drawable Background { get; private set; }

        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;

        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
    }
}
