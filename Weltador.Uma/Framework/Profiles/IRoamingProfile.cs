namespace Weltador.Uma.Framework.Profiles
{
    /// <summary>
    /// The user's UI preferences (e.g. chosen layouts), kept by key.
    /// </summary>
    public interface IRoamingProfile
    {
        /// <summary>
        /// The stored value, or null.
        /// </summary>
        string GetValue(string key);

        void SetValue(string key, string value);
    }
}
