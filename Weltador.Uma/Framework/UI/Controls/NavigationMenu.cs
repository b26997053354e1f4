using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Framework.UI.Activities;
using MenuItem = Weltador.Uma.UI.Controls.MenuItem;

namespace Weltador.Uma.Framework.UI.Controls
{
    /// <summary>
    /// The app's navigation drawer: a header (HeaderLayout, filled by PrepareHeaderData) and the entries from
    /// PrepareMenu. UmaActivity shows it as a panel that its action-bar "Menu" item opens and closes.
    /// </summary>
    public class NavigationMenu
    {
        /// <summary>
        /// The header layout; 0 means no header.
        /// </summary>
        public virtual int HeaderLayout { get; set; }

        /// <summary>
        /// The header's icon; null means the application icon.
        /// </summary>
        protected virtual int? AppIcon => null;

        /// <summary>
        /// Tint of the header's icon; null means none.
        /// </summary>
        protected virtual Color? AppIconColorFilter => null;

        /// <summary>
        /// Fills the header's umaAppVersionTextView with the app version and umaAppIconImageView with the icon.
        /// </summary>
        protected virtual void PrepareHeaderData(View headerView)
        {
            var context = headerView.Context;
            var versionView = headerView.FindViewById<TextView>(context.Resources.GetIdentifier("umaAppVersionTextView", "id", context.PackageName));
            versionView.Text = AppBranding.VersionName(context);
            var iconView = headerView.FindViewById<ImageView>(context.Resources.GetIdentifier("umaAppIconImageView", "id", context.PackageName));
            AppBranding.ShowIcon(iconView, AppIcon, AppIconColorFilter);
        }

        /// <summary>
        /// Adds the drawer's entries.
        /// </summary>
        protected virtual void PrepareMenu(List<MenuItem> menuItems)
        {
        }

        /// <summary>
        /// Builds the (hidden) drawer panel for an activity: the header and one text entry per menu item; picking an
        /// entry closes the panel and runs the item's OnSelected.
        /// </summary>
        internal View CreateDrawer(Activity activity)
        {
            var drawer = new LinearLayout(activity) { Orientation = Orientation.Vertical, Visibility = ViewStates.Gone };
            if (HeaderLayout != 0)
            {
                var header = activity.LayoutInflater.Inflate(HeaderLayout, drawer, false);
                PrepareHeaderData(header);
                drawer.AddView(header);
            }
            var menuItems = new List<MenuItem>();
            PrepareMenu(menuItems);
            foreach (var item in menuItems)
            {
                var entry = new TextView(activity) { Text = item.Text };
                entry.SetCompoundDrawablesWithIntrinsicBounds(item.Icon, 0, 0, 0);
                entry.Click += (sender, e) =>
                {
                    drawer.Visibility = ViewStates.Gone;
                    item.OnSelected?.Invoke(item, null);
                };
                drawer.AddView(entry);
            }
            return drawer;
        }
    }
}
