// Stand-in for Android.App.ApplicationAttribute (Android host API)
using System;

namespace Android.App
{
    /// <summary>
    /// Declares the app's Application class (manifest entry).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }
    }
}
