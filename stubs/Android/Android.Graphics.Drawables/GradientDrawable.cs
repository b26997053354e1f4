// Stand-in for Android.Graphics.Drawables.GradientDrawable (Android host API)
namespace Android.Graphics.Drawables
{
    /// <summary>
    /// A shape with a fill colour, stroke and corner radius.
    /// </summary>
    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }

        public int StrokeWidth { get; private set; }

        public int StrokeColor { get; private set; }

        public float CornerRadius { get; private set; }

        public void SetColor(int argb) => Color = argb;

        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetCornerRadii(float[] radii) => CornerRadius = radii.Length > 0 ? radii[0] : 0;
    }
}
