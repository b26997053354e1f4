// Stand-in for Android.Views.View.LongClickEventArgs (Android host API)
using System;

namespace Android.Views
{
    public partial class View
    {
        /// <summary>
        /// Arguments of LongClick; Handled tells whether the long click was consumed.
        /// </summary>
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }
}
