// Part of the Android host stand-in: the attributes of a layout XML element
using System.Linq;
using System.Xml.Linq;
using Android.Util;

namespace Android.Host
{
    /// <summary>
    /// IAttributeSet over an XML element.
    /// </summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly XAttribute[] _attributes;

        public XmlAttributeSet(XElement element)
        {
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
        }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            return _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
        }
    }
}
