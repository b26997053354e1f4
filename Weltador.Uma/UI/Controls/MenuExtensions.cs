using Android.Graphics;
using Android.Views;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// Adds ActionMenuItems to platform menus.
    /// </summary>
    public static class MenuExtensions
    {
        /// <summary>
        /// Adds the item with its group, order, text, icon (tinted if asked), enabled state and action-bar mode.
        /// </summary>
        public static IMenuItem Add(this IMenu menu, ActionMenuItem item)
        {
            var platformItem = menu.Add(item.GroupId, 0, item.Order, item.Text);
            if (item.Icon != 0)
            {
                platformItem.SetIcon(item.Icon);
                if (item.ShouldTint)
                {
                    platformItem.Icon.SetTint(Color.DarkGray);
                }
            }
            platformItem.SetEnabled(item.Enabled);
            platformItem.SetShowAsAction(item.ShowAsAction);
            return platformItem;
        }
    }
}
