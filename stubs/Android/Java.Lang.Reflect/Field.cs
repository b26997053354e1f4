// Stand-in for Java.Lang.Reflect.Field (Android host API)
using System.Reflection;

namespace Java.Lang.Reflect
{
    /// <summary>
    /// A field reached by reflection.
    /// </summary>
    public sealed class Field : Object
    {
        private readonly FieldInfo _field;

        internal Field(FieldInfo field)
        {
            _field = field;
        }

        public bool Accessible { get; set; }

        /// <summary>
        /// The field's value on the given object; private fields need Accessible first.
        /// </summary>
        public Object Get(Object obj)
        {
            if (!_field.IsPublic && !Accessible)
            {
                throw new System.FieldAccessException(_field.Name);
            }
            return (Object)_field.GetValue(obj);
        }
    }
}
