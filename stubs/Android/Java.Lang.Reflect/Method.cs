// Stand-in for Java.Lang.Reflect.Method (Android host API)
using System.Linq;
using System.Reflection;

namespace Java.Lang.Reflect
{
    /// <summary>
    /// A method reached by reflection; boxed arguments are unboxed for the call.
    /// </summary>
    public sealed class Method : Object
    {
        private readonly MethodInfo _method;

        internal Method(MethodInfo method)
        {
            _method = method;
        }

        public Object Invoke(Object receiver, params Object[] args)
        {
            var values = args.Select(a => a is Boolean b ? b.Value : (object)a).ToArray();
            var result = _method.Invoke(receiver, values);
            return result is bool r ? new Boolean(r) : result as Object;
        }
    }
}
