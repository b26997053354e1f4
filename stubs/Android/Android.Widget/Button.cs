// Stand-in for Android.Widget.Button (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A clickable text view.
    /// </summary>
    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
