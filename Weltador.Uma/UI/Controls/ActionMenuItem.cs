using System;
using Android.Views;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// An action-bar or popup menu entry.
    /// </summary>
    public class ActionMenuItem : MenuItem
    {
        private bool _enabled = true;

        public ActionMenuItem(string text, int? icon) : base(text)
        {
            Icon = icon ?? 0;
        }

        /// <summary>
        /// Raised when Enabled changes, so a shown menu can be rebuilt.
        /// </summary>
        public event EventHandler EnabledChanged;

        public ShowAsAction ShowAsAction { get; set; }

        public int Order { get; set; }

        public int GroupId { get; set; }

        /// <summary>
        /// Tints the icon so a white icon shows on a light menu.
        /// </summary>
        public bool ShouldTint { get; set; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EnabledChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
