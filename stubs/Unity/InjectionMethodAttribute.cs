// Stand-in for Microsoft.Practices.Unity.InjectionMethodAttribute (old Unity's attribute namespace). The container
// is the Unity 5 package; Weltador.Uma.Framework.Resolver.BuildUp calls the methods that carry this attribute.
using System;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// Marks a method that is called with arguments resolved from the container when an object is built up.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class InjectionMethodAttribute : Attribute
    {
    }
}
