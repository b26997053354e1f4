// Stand-in for Android.Widget.AdapterView<T> (Android host API)
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// An adapter view with a typed adapter.
    /// </summary>
    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public abstract T Adapter { get; set; }

        internal override IAdapter RawAdapter => Adapter;
    }
}
