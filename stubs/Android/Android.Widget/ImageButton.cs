// Stand-in for Android.Widget.ImageButton (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A clickable image.
    /// </summary>
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
