// Stand-in for Android.Content.PM.ApplicationInfo (Android host API)
using Android.Content.Res;

namespace Android.Content.PM
{
    /// <summary>
    /// The app's icon, from the Icon of its [Application] attribute.
    /// </summary>
    public class ApplicationInfo : Java.Lang.Object
    {
        internal ApplicationInfo(Resources resources)
        {
            PackageName = resources.PackageName;
            Icon = resources.ApplicationIcon;
        }

        public int Icon { get; }

        public string PackageName { get; }
    }
}
