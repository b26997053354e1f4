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
        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        /// <summary>
        /// The activity class this intent starts.
        /// </summary>
        public Type ActivityType { get; private set; }

        public string Action { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The extras, or null when none were put.
        /// </summary>
        public Bundle Extras { get; private set; }

        public Intent SetClass(Context packageContext, Type type)
        {
            ActivityType = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);

        public Intent PutExtra(string name, string value) => Put(b => b.PutString(name, value));

        public Intent PutExtra(string name, int value) => Put(b => b.PutInt(name, value));

        public Intent PutExtra(string name, bool value) => Put(b => b.PutBoolean(name, value));

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);

        private Intent Put(Action<Bundle> put)
        {
            put(Extras ??= new Bundle());
            return this;
        }
    }
}
