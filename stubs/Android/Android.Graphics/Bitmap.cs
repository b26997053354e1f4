// Stand-in for Android.Graphics.Bitmap (Android host API)
using System;

namespace Android.Graphics
{
    /// <summary>
    /// A bitmap of a size; no pixels are kept.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        private Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Width and height must be above zero, as on the device.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("width and height must be > 0");
            }
            return new Bitmap(width, height);
        }

        /// <summary>
        /// Pixel formats.
        /// </summary>
        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }
    }
}
