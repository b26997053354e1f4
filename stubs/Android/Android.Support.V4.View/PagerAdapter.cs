// Stand-in for Android.Support.V4.View.PagerAdapter (Android host API)
using System;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V4.View
{
    /// <summary>
    /// Supplies the pages of a ViewPager.
    /// </summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        internal ViewPager Pager { get; set; }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method InstantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method DestroyItem was not overridden");

        public abstract bool IsViewFromObject(AView view, Java.Lang.Object @object);

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        /// <summary>
        /// This always rebuilds the current page, while Android keeps items whose GetItemPosition
        /// returns PositionUnchanged, the default.
        /// </summary>
        public void NotifyDataSetChanged() => Pager?.Repopulate();
    }
}
