// Stand-in for Android.Graphics.Drawables.Drawable (Android host API)
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Something that can be drawn, e.g. a view background.
    /// </summary>
    public abstract class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// The tint colour set, if any.
        /// </summary>
        public int? Tint { get; private set; }

        public virtual void SetTint(int tintColor) => Tint = tintColor;
    }
}
