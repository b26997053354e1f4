// Stand-in for Android.Content.Context (Android host API)
using System;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
    /// <summary>
    /// Access to the application's resources and package, and the way to start activities.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        public Context()
        {
        }

        protected Context(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Resources Resources => Device.Current?.Resources ?? Resources.System;

        public virtual string PackageName => Resources.PackageName;

        public virtual PackageManager PackageManager => new PackageManager(Resources);

        public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo(Resources);

        /// <summary>
        /// Starts an activity; as on the device, it is created after the current callback returns.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            Device.Current.StartActivity(this, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }
    }
}
