// Stand-in for Android.Widget.BaseAdapter<T> (Android host API)
namespace Android.Widget
{
    /// <summary>
    /// A list adapter over items of type T.
    /// </summary>
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }
}
