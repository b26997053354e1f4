// Stand-in for Android.Views.View.TouchEventArgs (Android host API)
using System;

namespace Android.Views
{
    public partial class View
    {
        /// <summary>
        /// Arguments of Touch: the event and whether it was consumed.
        /// </summary>
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }
    }
}
