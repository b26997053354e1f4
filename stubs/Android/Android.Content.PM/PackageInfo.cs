// Stand-in for Android.Content.PM.PackageInfo (Android host API)
namespace Android.Content.PM
{
    /// <summary>
    /// A package's name and version.
    /// </summary>
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }
    }
}
