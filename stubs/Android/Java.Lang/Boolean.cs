// Stand-in for Java.Lang.Boolean (Android host API)
namespace Java.Lang
{
    /// <summary>
    /// A boxed boolean.
    /// </summary>
    public sealed class Boolean : Object
    {
        public Boolean(bool value)
        {
            Value = value;
        }

        internal bool Value { get; }

        /// <summary>
        /// The class of the primitive boolean (boolean.class).
        /// </summary>
        public static Class Type => new Class(typeof(bool));
    }
}
