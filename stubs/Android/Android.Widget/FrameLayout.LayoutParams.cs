// Stand-in for Android.Widget.FrameLayout.LayoutParams (Android host API)
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class FrameLayout
    {
        /// <summary>
        /// Layout params of a frame's child (size and margins).
        /// </summary>
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }
        }
    }
}
