// Stand-in for Android.Content.DialogClickEventArgs (Android host API)
using System;

namespace Android.Content
{
    /// <summary>
    /// Which dialog button or list item was clicked (buttons: -1 positive, -2 negative, -3 neutral).
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
