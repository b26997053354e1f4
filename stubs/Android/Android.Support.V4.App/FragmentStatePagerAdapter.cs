// Stand-in for Android.Support.V4.App.FragmentStatePagerAdapter (Android host API)
using Android.Support.V4.View;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V4.App
{
    /// <summary>
    /// A pager adapter whose pages are fragments, created by GetItem when a page is shown and
    /// destroyed when it leaves.
    /// </summary>
    public abstract class FragmentStatePagerAdapter : PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            _fragmentManager.Add(fragment, container);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => _fragmentManager.Remove((Fragment)@object, container);

        public override bool IsViewFromObject(AView view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
