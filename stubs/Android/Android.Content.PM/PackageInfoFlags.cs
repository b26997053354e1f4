// Stand-in for Android.Content.PM.PackageInfoFlags (Android host API)
using System;

namespace Android.Content.PM
{
    /// <summary>
    /// What GetPackageInfo should include.
    /// </summary>
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128
    }
}
