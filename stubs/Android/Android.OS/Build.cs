// Stand-in for Android.OS.Build (Android host API)
namespace Android.OS
{
    /// <summary>
    /// The device's build; the stand-in reports an Android 8.0 phone.
    /// </summary>
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }
}
