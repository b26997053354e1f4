// Stand-in for Android.Widget.LinearLayout.LayoutParams (Android host API)
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class LinearLayout
    {
        /// <summary>
        /// Layout params with a weight.
        /// </summary>
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams lp)
                {
                    Weight = lp.Weight;
                }
            }

            /// <summary>
            /// Unlike Android, whose constructor reads layout_weight from the attributes, this stub
            /// leaves Weight at 0.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public float Weight { get; set; }
        }
    }
}
