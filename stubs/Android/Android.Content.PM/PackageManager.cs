// Stand-in for Android.Content.PM.PackageManager (Android host API)
using Android.Content.Res;

namespace Android.Content.PM
{
    /// <summary>
    /// Package information about the running app.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        private readonly Resources _resources;

        internal PackageManager(Resources resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// The version comes from the app assembly's version.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            return new PackageInfo { PackageName = packageName, VersionName = _resources.VersionName };
        }
    }
}
