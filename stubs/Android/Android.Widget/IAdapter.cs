// Stand-in for Android.Widget.IAdapter (Android host API)
using Android.Database;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Supplies the items and item views of an adapter view.
    /// </summary>
    public interface IAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        void RegisterDataSetObserver(DataSetObserver observer);

        void UnregisterDataSetObserver(DataSetObserver observer);
    }
}
