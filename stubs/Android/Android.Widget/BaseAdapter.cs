// Stand-in for Android.Widget.BaseAdapter (Android host API)
using System.Collections.Generic;
using System.Linq;
using Android.Database;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Base of list adapters: tells its observers when the data changes.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => _observers.ToList().ForEach(o => o.OnChanged());

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
    }
}
