// Stand-in for Android.Widget.IListAdapter (Android host API)
namespace Android.Widget
{
    /// <summary>
    /// An adapter for lists.
    /// </summary>
    public interface IListAdapter : IAdapter
    {
    }
}
