// Stand-in for Android.Widget.CheckBox (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A check box.
    /// </summary>
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
