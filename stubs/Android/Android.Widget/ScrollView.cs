// Stand-in for Android.Widget.ScrollView (Android host API)
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Holds one child that may be taller than itself (shown whole on the device's screen text).
    /// </summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = 0, height = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    // Unlike Android's ScrollView, which also subtracts the child's margins from
                    // the width it gives the child, this stub subtracts only padding.
                    child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, child.LayoutParameters.Width), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                    width = Math.Max(width, child.MeasuredWidth);
                    height = Math.Max(height, child.MeasuredHeight);
                }
            }
            SetMeasuredDimension(ResolveSize(width + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize(height + PaddingTop + PaddingBottom, heightMeasureSpec));
        }
    }
}
