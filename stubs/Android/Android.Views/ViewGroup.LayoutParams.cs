// Stand-in for Android.Views.ViewGroup.LayoutParams (Android host API)
using Android.Content;
using Android.Host;
using Android.Util;

namespace Android.Views
{
    public abstract partial class ViewGroup
    {
        /// <summary>
        /// The size a child asks of its parent: pixels, MatchParent or WrapContent.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            /// <summary>
            /// From layout_width / layout_height of a layout XML element.
            /// </summary>
            public LayoutParams(Context c, IAttributeSet attrs)
                : this(LayoutXml.Dimension(attrs.GetAttributeValue(LayoutXml.AndroidNs, "layout_width")),
                       LayoutXml.Dimension(attrs.GetAttributeValue(LayoutXml.AndroidNs, "layout_height")))
            {
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}
