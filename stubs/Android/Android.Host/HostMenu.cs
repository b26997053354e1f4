// Part of the Android host stand-in: the menus behind IMenu
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Android.Host
{
    /// <summary>
    /// An options or popup menu: items kept in Order.
    /// </summary>
    public sealed class HostMenu : Java.Lang.Object, IMenu
    {
        private readonly List<HostMenuItem> _items = new List<HostMenuItem>();

        /// <summary>
        /// The items by Order, then by when they were added.
        /// </summary>
        public IReadOnlyList<HostMenuItem> Items => _items.OrderBy(i => i.Order).ToList();

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new HostMenuItem(groupId, itemId, order, title);
            _items.Add(item);
            return item;
        }

        public void Clear() => _items.Clear();
    }
}
