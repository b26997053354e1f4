// Stand-in for Android.Widget.LinearLayout (Android host API)
using System;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Stacks its children in a row or a column; leftover space goes to weighted children.
    /// </summary>
    public partial class LinearLayout : ViewGroup
    {
        private GravityFlags _gravity = GravityFlags.Start | GravityFlags.Top;

        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Orientation Orientation { get; set; }

        public void SetGravity(GravityFlags gravity) => _gravity = gravity;

        #region Layout params
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(Orientation == Orientation.Vertical ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        #endregion

        #region Measure and layout
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var vertical = Orientation == Orientation.Vertical;
            var mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
            var crossSpec = vertical ? widthMeasureSpec : heightMeasureSpec;
            var mainPadding = vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight;
            var crossPadding = vertical ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom;
            var children = Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(c => c.Visibility != ViewStates.Gone).ToArray();
            var weights = children.Sum(c => Params(c).Weight);
            var total = 0;
            foreach (var child in children)
            {
                var lp = Params(child);
                var used = weights > 0 ? 0 : total;
                MeasureChildWithMargins(child, widthMeasureSpec, vertical ? 0 : used, heightMeasureSpec, vertical ? used : 0);
                total += Main(child, vertical) + (vertical ? lp.TopMargin + lp.BottomMargin : lp.LeftMargin + lp.RightMargin);
            }
            var mainSize = ResolveSize(total + mainPadding, mainSpec);
            if (weights > 0 && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified)
            {
                var extra = mainSize - mainPadding - total;
                foreach (var child in children.Where(c => Params(c).Weight > 0))
                {
                    var share = (int)(extra * Params(child).Weight / weights);
                    Measure(child, vertical, MeasureSpec.MakeMeasureSpec(Math.Max(0, Main(child, vertical) + share), MeasureSpecMode.Exactly), crossSpec, crossPadding);
                }
            }
            var cross = children.Select(c => (vertical ? c.MeasuredWidth + Params(c).LeftMargin + Params(c).RightMargin : c.MeasuredHeight + Params(c).TopMargin + Params(c).BottomMargin)).DefaultIfEmpty(0).Max();
            var crossSize = ResolveSize(cross + crossPadding, crossSpec);
            // Unlike Android, this stub does not remeasure match_parent children to the final
            // cross size when the cross spec is not exact.
            SetMeasuredDimension(vertical ? crossSize : mainSize, vertical ? mainSize : crossSize);
        }

        /// <summary>
        /// Places the children one after another, honouring gravity and margins.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var vertical = Orientation == Orientation.Vertical;
            var children = Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(c => c.Visibility != ViewStates.Gone).ToArray();
            var used = children.Sum(c => Main(c, vertical) + (vertical ? Params(c).TopMargin + Params(c).BottomMargin : Params(c).LeftMargin + Params(c).RightMargin));
            var free = vertical ? b - t - PaddingTop - PaddingBottom - used : r - l - PaddingLeft - PaddingRight - used;
            // Unlike Android, which lays a horizontal layout's children from the right under a
            // right-to-left layout direction, this stub always places them left to right and reads
            // start and end as left and right.
            var mainGravity = vertical ? (int)_gravity & 0x70 : (int)_gravity & 7;
            var crossGravity = vertical ? (int)_gravity & 7 : (int)_gravity & 0x70;
            var pos = (vertical ? PaddingTop : PaddingLeft) + (mainGravity == (int)GravityFlags.CenterVertical || mainGravity == (int)GravityFlags.CenterHorizontal ? free / 2 : mainGravity == (int)GravityFlags.Bottom || mainGravity == (int)GravityFlags.Right ? free : 0);
            foreach (var child in children)
            {
                var lp = Params(child);
                var crossSpace = vertical ? r - l - PaddingLeft - PaddingRight : b - t - PaddingTop - PaddingBottom;
                var crossSize = vertical ? child.MeasuredWidth : child.MeasuredHeight;
                var crossBefore = vertical ? lp.LeftMargin : lp.TopMargin;
                var crossAfter = vertical ? lp.RightMargin : lp.BottomMargin;
                // Unlike Android, centring here ignores the child's margins, where Android shifts
                // a centred child by its start margin minus its end margin. Each child is also
                // placed by the layout's own gravity only, where Android lets a child's
                // layout_gravity take precedence.
                var crossPos = (vertical ? PaddingLeft : PaddingTop) + (crossGravity == (int)GravityFlags.CenterHorizontal || crossGravity == (int)GravityFlags.CenterVertical ? (crossSpace - crossSize) / 2
                    : crossGravity == (int)GravityFlags.Right || crossGravity == (int)GravityFlags.Bottom ? crossSpace - crossSize - crossAfter : crossBefore);
                pos += vertical ? lp.TopMargin : lp.LeftMargin;
                if (vertical)
                {
                    child.Layout(crossPos, pos, crossPos + child.MeasuredWidth, pos + child.MeasuredHeight);
                }
                else
                {
                    child.Layout(pos, crossPos, pos + child.MeasuredWidth, crossPos + child.MeasuredHeight);
                }
                pos += Main(child, vertical) + (vertical ? lp.BottomMargin : lp.RightMargin);
            }
        }

        private static LayoutParams Params(View child) => (LayoutParams)child.LayoutParameters;

        private static int Main(View child, bool vertical) => vertical ? child.MeasuredHeight : child.MeasuredWidth;

        private void Measure(View child, bool vertical, int mainChildSpec, int crossSpec, int crossPadding)
        {
            var lp = Params(child);
            var crossChildSpec = GetChildMeasureSpec(crossSpec, crossPadding + (vertical ? lp.LeftMargin + lp.RightMargin : lp.TopMargin + lp.BottomMargin), vertical ? lp.Width : lp.Height);
            child.Measure(vertical ? crossChildSpec : mainChildSpec, vertical ? mainChildSpec : crossChildSpec);
        }
        #endregion
    }
}
