// Stand-in for Android.Widget.TableLayout (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A column of table rows.
    /// </summary>
    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public TableLayout(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public bool StretchAllColumns { get; set; }

        public bool ShrinkAllColumns { get; set; }
    }
}
