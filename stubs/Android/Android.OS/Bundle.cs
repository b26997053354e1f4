// Stand-in for Android.OS.Bundle (Android host API)
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// A map of named strings (intent extras, saved state).
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v : null;
    }
}
