// Stand-in for Android.Views.IMenuItem (Android host API)
using Android.Graphics.Drawables;

namespace Android.Views
{
    /// <summary>
    /// An item of a menu.
    /// </summary>
    public interface IMenuItem
    {
        int ItemId { get; }

        int GroupId { get; }

        int Order { get; }

        string Title { get; }

        bool IsEnabled { get; }

        bool IsVisible { get; }

        Drawable Icon { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetEnabled(bool enabled);

        IMenuItem SetVisible(bool visible);

        void SetShowAsAction(ShowAsAction actionEnum);
    }
}
