// Stand-in for Android.Util.IAttributeSet (Android host API)
namespace Android.Util
{
    /// <summary>
    /// The attributes of a layout XML element, handed to view constructors.
    /// </summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        string GetAttributeValue(string namespaceUri, string name);
    }
}
