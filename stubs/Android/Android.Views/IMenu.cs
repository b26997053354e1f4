// Stand-in for Android.Views.IMenu (Android host API)
namespace Android.Views
{
    /// <summary>
    /// A menu (options menu or popup): an ordered list of items.
    /// </summary>
    public interface IMenu
    {
        IMenuItem Add(string title);

        IMenuItem Add(int groupId, int itemId, int order, string title);

        void Clear();
    }
}
