// Stand-in for Android.Widget.FrameLayout (Android host API)
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Lays its children over each other at its top-left (inside padding and margins).
    /// </summary>
    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        /// <summary>
        /// Each child is measured once; Android can measure MatchParent children again at the
        /// frame's final size when its spec was not exact.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = 0, height = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    var lp = (LayoutParams)child.LayoutParameters;
                    MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                    width = Math.Max(width, child.MeasuredWidth + lp.LeftMargin + lp.RightMargin);
                    height = Math.Max(height, child.MeasuredHeight + lp.TopMargin + lp.BottomMargin);
                }
            }
            SetMeasuredDimension(ResolveSize(width + PaddingLeft + PaddingRight, widthMeasureSpec), ResolveSize(height + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    var lp = (LayoutParams)child.LayoutParameters;
                    // Layout gravity is not applied; Android places a child by its layout_gravity.
                    var left = PaddingLeft + lp.LeftMargin;
                    var top = PaddingTop + lp.TopMargin;
                    child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                }
            }
        }
    }
}
