using System;
using Android.Views;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// An entry of a menu (the navigation drawer): text, icon and what runs when it is picked.
    /// </summary>
    public class MenuItem
    {
        public MenuItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>
        /// Drawable resource id; 0 means none.
        /// </summary>
        public int Icon { get; set; }

        /// <summary>
        /// Runs when the entry is picked, with the entry and the platform menu item (null for a drawer entry).
        /// </summary>
        public Action<MenuItem, IMenuItem> OnSelected { get; set; }
    }
}
