// Stand-in for Android.Graphics.Typeface (Android host API)
namespace Android.Graphics
{
    /// <summary>
    /// A font face with a style.
    /// </summary>
    public sealed class Typeface : Java.Lang.Object
    {
        private Typeface(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface(TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(style);
    }
}
