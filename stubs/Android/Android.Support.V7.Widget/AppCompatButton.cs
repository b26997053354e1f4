// Stand-in for Android.Support.V7.Widget.AppCompatButton (Android host API)
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    /// <summary>
    /// A button.
    /// </summary>
    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }

        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
