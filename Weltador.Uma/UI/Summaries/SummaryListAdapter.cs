using Android.Views;
using Android.Widget;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// Makes the rows of a SummaryListActivity: the subclass builds (or recycles) the row view of
    /// an item in GetItemView. The items come from the list the adapter is assigned to.
    /// </summary>
    public abstract class SummaryListAdapter<TItem> : BaseAdapter
    {
        /// <summary>
        /// Which values the rows show.
        /// </summary>
        public SummaryDef SummaryDef { get; set; }

        /// <summary>
        /// The items in display order; set by SummaryListActivity when the adapter is assigned.
        /// </summary>
        public SummaryItemCollection<TItem> Items { get; set; }

        public override int Count
        {
            get { return Items == null ? 0 : Items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetItemView(Items[position], convertView, parent, position);
        }

        public abstract View GetItemView(TItem item, View convertView, ViewGroup parent, int itemPosition);
    }
}
