// Stand-in for Android.Util.IAttributeSet (Android host API)
namespace Android.Util
{
    /// <summary>
    /// The attributes of a layout XML element, handed to view constructors.
    /// </summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }
}
