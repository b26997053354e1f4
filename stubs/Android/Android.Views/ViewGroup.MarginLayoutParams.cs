// Stand-in for Android.Views.ViewGroup.MarginLayoutParams (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup
    {
        /// <summary>
        /// Layout params with margins.
        /// </summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            /// <summary>
            /// Reads no layout_margin attributes, so every margin stays 0; Android fills the
            /// margins from them.
            /// </summary>
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
