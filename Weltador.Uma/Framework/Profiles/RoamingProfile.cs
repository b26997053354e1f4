using System.Collections.Generic;

namespace Weltador.Uma.Framework.Profiles
{
    /// <summary>
    /// A roaming profile kept in memory for the session.
    /// </summary>
    public class RoamingProfile : IRoamingProfile
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string GetValue(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }

        public void SetValue(string key, string value)
        {
            _values[key] = value;
        }
    }
}
