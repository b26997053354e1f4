// Stand-in for Android.Content.Intent (Android host API)
using System;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// A request to start an activity, with flags and extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        /// <summary>
        /// The activity class this intent starts.
        /// </summary>
        public Type ActivityType { get; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The extras, or null when none were put.
        /// </summary>
        public Bundle Extras { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Bundle()).PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);
    }
}
