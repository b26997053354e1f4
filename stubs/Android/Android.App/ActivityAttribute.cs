// Stand-in for Android.App.ActivityAttribute (Android host API)
using System;
using Android.Content.PM;

namespace Android.App
{
    /// <summary>
    /// Declares an activity (manifest entry): label, launcher, history and orientation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public bool HardwareAccelerated { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }
}
