// Stand-in for Android.Graphics.Drawables.BitmapDrawable (Android host API)
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A bitmap as a drawable.
    /// </summary>
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}
