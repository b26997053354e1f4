namespace Weltador.Uma.Utility
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Removes a trailing suffix; the string is unchanged when it does not end with it.
        /// </summary>
        public static string RemoveSuffix(this string s, string suffix)
        {
            return s != null && s.EndsWith(suffix) ? s.Substring(0, s.Length - suffix.Length) : s;
        }
    }
}
