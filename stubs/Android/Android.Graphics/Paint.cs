// Stand-in for Android.Graphics.Paint (Android host API)
namespace Android.Graphics
{
    /// <summary>
    /// Drawing style; text is measured at half the text size per character.
    /// </summary>
    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Color Color { get; set; }

        public bool AntiAlias { get; set; }

        public float TextSize { get; set; } = 12f;

        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, (int)-TextSize, (int)((end - start) * TextSize * 0.5f), 0);
        }
    }
}
