// Stand-in for Android.Widget.TableRow (Android host API)
using Android.Content;
using Android.Util;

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

        /// <summary>
        /// Layout params of a cell.
        /// </summary>
        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
