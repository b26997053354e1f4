// Stand-in for Android.Gestures.GestureLibraries (Android host API)
using System.IO;
using Android.Content;

namespace Android.Gestures
{
    /// <summary>
    /// Opens gesture libraries.
    /// </summary>
    public static class GestureLibraries
    {
        /// <summary>
        /// A library over Resources/raw/NAME for the Resource.Raw constant NAME (read by Load).
        /// </summary>
        public static GestureLibrary FromRawResource(Context context, int resourceId)
        {
            return new GestureLibrary(() => context.Resources.OpenRawResource(resourceId));
        }

        /// <summary>
        /// A library over a file in the same format.
        /// </summary>
        public static GestureLibrary FromFile(string path)
        {
            return new GestureLibrary(() => File.OpenRead(path));
        }
    }
}
