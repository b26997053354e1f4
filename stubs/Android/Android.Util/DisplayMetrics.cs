// Stand-in for Android.Util.DisplayMetrics (Android host API)
namespace Android.Util
{
    /// <summary>
    /// Screen size and density; the stand-in is a 1080x1920 phone at density 3.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;

        public float Density { get; set; } = 3f;

        public float ScaledDensity { get; set; } = 3f;
    }
}
