using System;

namespace Weltador.Uma.Utility
{
    /// <summary>
    /// Platform services of the Android app; initialized when the application object is created.
    /// </summary>
    public static class PlatformServicesAndroid
    {
        /// <summary>
        /// The app's private data folder (LocalApplicationData, which is the app's files folder on Android).
        /// </summary>
        public static string DataFolder { get; private set; }

        public static void Initialize()
        {
            DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }
    }
}
