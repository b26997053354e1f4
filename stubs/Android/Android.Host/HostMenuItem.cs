// Part of the Android host stand-in: the items behind IMenuItem
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Host
{
    /// <summary>
    /// A menu item with its title, icon resource, flags and action-bar placement.
    /// </summary>
    public sealed class HostMenuItem : Java.Lang.Object, IMenuItem
    {
        internal HostMenuItem(int groupId, int itemId, int order, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; }

        public int GroupId { get; }

        public int Order { get; }

        public string Title { get; private set; }

        public bool IsEnabled { get; private set; } = true;

        public bool IsVisible { get; private set; } = true;

        public Drawable Icon { get; private set; }

        /// <summary>
        /// The drawable resource of the icon, 0 if none.
        /// </summary>
        public int IconResource => (Icon as ResourceDrawable)?.ResourceId ?? 0;

        public ShowAsAction ShowAsAction { get; private set; }

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = iconRes == 0 ? null : new ResourceDrawable(iconRes);
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public void SetShowAsAction(ShowAsAction actionEnum) => ShowAsAction = actionEnum;
    }
}
