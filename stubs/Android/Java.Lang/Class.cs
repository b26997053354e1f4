// Stand-in for Java.Lang.Class (Android host API)
using System.Linq;
using System.Reflection;

namespace Java.Lang
{
    /// <summary>
    /// A class seen through Java reflection; backed by the .NET type.
    /// </summary>
    public sealed class Class : Object
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal Class(System.Type type)
        {
            ClrType = type;
        }

        internal System.Type ClrType { get; }

        /// <summary>
        /// The field of that name declared by this class (any access).
        /// </summary>
        public Reflect.Field GetDeclaredField(string name)
        {
            var field = ClrType.GetField(name, Declared);
            if (field == null)
            {
                throw new System.MissingFieldException(ClrType.FullName, name);
            }
            return new Reflect.Field(field);
        }

        /// <summary>
        /// The method of that name and parameter classes declared by this class (any access).
        /// </summary>
        public Reflect.Method GetDeclaredMethod(string name, params Class[] parameterTypes)
        {
            var method = ClrType.GetMethod(name, Declared, null, parameterTypes.Select(p => p.ClrType).ToArray(), null);
            if (method == null)
            {
                throw new System.MissingMethodException(ClrType.FullName, name);
            }
            return new Reflect.Method(method);
        }
    }
}
