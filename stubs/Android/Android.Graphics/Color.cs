// Stand-in for Android.Graphics.Color (Android host API)
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour, convertible to its packed int.
    /// </summary>
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
        }

        public byte A => (byte)(_argb >> 24);

        public byte R => (byte)(_argb >> 16);

        public byte G => (byte)(_argb >> 8);

        public byte B => (byte)_argb;

        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" are not accepted here, unlike Android, and a missing '#'
            // is not rejected.
            var hex = colorString.TrimStart('#');
            var value = uint.Parse(hex, NumberStyles.HexNumber);
            return new Color((int)(hex.Length <= 6 ? value | 0xff000000 : value));
        }

        public static Color Transparent => new Color(0);
        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));
        public static Color Gray => new Color(unchecked((int)0xff888888));
        public static Color DarkGray => new Color(unchecked((int)0xff444444));
        public static Color LightGray => new Color(unchecked((int)0xffcccccc));

        public static implicit operator int(Color color) => color._argb;

        public static bool operator ==(Color left, Color right) => left._argb == right._argb;

        public static bool operator !=(Color left, Color right) => left._argb != right._argb;

        public override bool Equals(object obj) => obj is Color c && c._argb == _argb;

        public override int GetHashCode() => _argb;

        public override string ToString() => "#" + _argb.ToString("X8");
    }
}
