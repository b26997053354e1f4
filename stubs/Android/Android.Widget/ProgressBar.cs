// Stand-in for Android.Widget.ProgressBar (Android host API)
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A progress indicator.
    /// </summary>
    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context)
        {
        }
    }
}
