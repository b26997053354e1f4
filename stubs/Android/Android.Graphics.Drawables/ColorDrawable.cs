// Stand-in for Android.Graphics.Drawables.ColorDrawable (Android host API)
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A plain colour fill.
    /// </summary>
    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
