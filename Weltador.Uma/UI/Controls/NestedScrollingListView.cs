using Android.Content;
using Android.Util;
using Android.Widget;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// A list view that takes part in nested scrolling, so it scrolls inside a scrolling parent.
    /// </summary>
    public class NestedScrollingListView : ListView
    {
        public NestedScrollingListView(Context context) : this(context, null)
        {
        }

        public NestedScrollingListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            NestedScrollingEnabled = true;
        }
    }
}
