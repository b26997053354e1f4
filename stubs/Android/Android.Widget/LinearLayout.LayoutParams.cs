// Stand-in for Android.Widget.LinearLayout.LayoutParams (Android host API)
using System.Globalization;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class LinearLayout
    {
        /// <summary>
        /// Layout params with a weight and a gravity.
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
                    Gravity = lp.Gravity;
                }
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var weight = attrs.GetAttributeValue(LayoutXml.AndroidNs, "layout_weight");
                Weight = weight == null ? 0 : float.Parse(weight, CultureInfo.InvariantCulture);
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }
    }
}
