using System.Linq;
using System.Reflection;
using Microsoft.Practices.Unity;

namespace Weltador.Uma.Framework
{
    /// <summary>
    /// Service locator over the current container of the app object (Handler).
    /// </summary>
    public static class Resolver
    {
        /// <summary>
        /// The app object; it must be set before anything resolves or builds up.
        /// </summary>
        public static IResolverHandler Handler { get; set; }

        /// <summary>
        /// Resolves a registered type, or builds an unregistered concrete class.
        /// </summary>
        public static T Resolve<T>()
        {
            return Handler.CurrentContainer.Resolve<T>();
        }

        /// <summary>
        /// Calls each public [InjectionMethod] method of the target's runtime type with arguments resolved from the
        /// current container.
        /// </summary>
        public static void BuildUp(object target)
        {
            var container = Handler.CurrentContainer;
            var methods = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.IsDefined(typeof(InjectionMethodAttribute), true));
            foreach (var method in methods)
            {
                var arguments = method.GetParameters().Select(p => container.Resolve(p.ParameterType)).ToArray();
                method.Invoke(target, arguments);
            }
        }
    }
}
