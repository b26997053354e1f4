// Stand-in for Android.Support.V4.Content.ContextCompat (Android host API)
using Android.Content;

namespace Android.Support.V4.Content
{
    /// <summary>
    /// Resource helpers.
    /// </summary>
    public static class ContextCompat
    {
        /// <summary>
        /// The ARGB value of a colour resource (values/colors.xml).
        /// </summary>
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}
