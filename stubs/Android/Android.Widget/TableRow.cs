// Stand-in for Android.Widget.TableRow (Android host API)
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A row of cells in a TableLayout.
    /// </summary>
    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context)
        {
            Orientation = Orientation.Horizontal;
        }

        public TableRow(Context context, IAttributeSet attrs) : this(context)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        /// <summary>
        /// Layout params of a cell.
        /// </summary>
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams() : base(MatchParent, WrapContent)
            {
            }

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }
}
