// Stand-in for Android.Widget.EditText (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// An editable text field; the device types into it.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
