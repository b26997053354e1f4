// Stand-in for Android.Widget.ImageView (Android host API)
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A view showing an image (a drawable resource id is kept for the screen text).
    /// </summary>
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context)
        {
        }

        /// <summary>
        /// The drawable resource shown, 0 if none.
        /// </summary>
        public int ImageResource { get; private set; }

        public Color? ColorFilter { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;

        public void SetColorFilter(Color color) => ColorFilter = color;

        /// <summary>
        /// Wraps its image, as the host measures an image by its drawable: a placeholder image counts as a 48dp icon.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var size = ImageResource != 0 ? (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 48, Resources.DisplayMetrics) : 0;
            SetMeasuredDimension(ResolveSize(size + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize(size + PaddingTop + PaddingBottom, heightMeasureSpec));
        }
    }
}
