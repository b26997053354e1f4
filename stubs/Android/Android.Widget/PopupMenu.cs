// Stand-in for Android.Widget.PopupMenu (Android host API)
using System;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A menu popped up at an anchor view; picking an item raises MenuItemClick and closes it.
    /// Like the platform's, it keeps its window helper in the private field mPopup.
    /// </summary>
    public class PopupMenu : Java.Lang.Object
    {
        private readonly MenuPopupHelper mPopup = new MenuPopupHelper();
        private readonly HostMenu _menu = new HostMenu();

        public PopupMenu(Context context, View anchor) : this(context, anchor, GravityFlags.NoGravity)
        {
        }

        public PopupMenu(Context context, View anchor, GravityFlags gravity)
        {
        }

        public PopupMenu(Context context, View anchor, GravityFlags gravity, int popupStyleAttr, int popupStyleRes) : this(context, anchor, gravity)
        {
        }

        public IMenu Menu => _menu;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Show() => Device.Current.Popup = this;

        public void Dismiss()
        {
            if (Device.Current.Popup == this)
            {
                Device.Current.Popup = null;
            }
        }

        /// <summary>
        /// The user picked an item: it is reported, then the popup closes.
        /// </summary>
        internal void PerformItemClick(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
            Dismiss();
        }

        /// <summary>
        /// Arguments of MenuItemClick.
        /// </summary>
        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }

        /// <summary>
        /// The popup's window helper, reached by reflection like the platform's.
        /// </summary>
        private sealed class MenuPopupHelper : Java.Lang.Object
        {
            // Named like the platform's Java method, which callers look up by name; the stand-in
            // draws no icons, so forcing them on changes nothing.
            private void setForceShowIcon(bool forceShow)
            {
            }
        }
    }
}
