// Stand-in for Android.Support.V4.View.ViewPager (Android host API)
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    /// <summary>
    /// Shows the current page of its adapter (created at the next layout pass); a horizontal
    /// drag moves to the next or previous page.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        /// <summary>
        /// Only the current page is held, while Android also keeps OffscreenPageLimit pages, one by
        /// default, on each side of it.
        /// </summary>
        private Java.Lang.Object _item;
        private int _itemPosition;
        private int _currentItem;
        private bool _dirty;
        private float _downX;
        private bool _dragging;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                if (_item != null)
                {
                    _adapter.DestroyItem(this, _itemPosition, _item);
                    _item = null;
                }
                _adapter = value;
                _adapter.Pager = this;
                Repopulate();
            }
        }

        public int CurrentItem
        {
            get { return _currentItem; }
            set { SetCurrentItem(value, true); }
        }

        /// <summary>
        /// smoothScroll is ignored: the page changes at the next layout with no scroll animation.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Math.Max(0, Math.Min(item, (_adapter?.Count ?? 1) - 1));
            if (item != _currentItem)
            {
                _currentItem = item;
                Repopulate();
            }
        }

        internal void Repopulate()
        {
            _dirty = true;
            RequestLayout();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_dirty)
            {
                Populate();
            }
            SetMeasuredDimension(GetDefaultSize(0, widthMeasureSpec), GetDefaultSize(0, heightMeasureSpec));
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Measure(MeasureSpec.MakeMeasureSpec(MeasuredWidth - PaddingLeft - PaddingRight, MeasureSpecMode.Exactly),
                    MeasureSpec.MakeMeasureSpec(MeasuredHeight - PaddingTop - PaddingBottom, MeasureSpecMode.Exactly));
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Layout(PaddingLeft, PaddingTop, r - l - PaddingRight, b - t - PaddingBottom);
            }
        }

        /// <summary>
        /// Takes every touch; a horizontal drag of more than the touch slop is taken from the page and turns it.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Any drag past the slop turns exactly one page when the finger lifts, while Android's
            // ViewPager also weighs drag distance and fling velocity.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _downX = e.GetX();
                    _dragging = false;
                    break;
                case MotionEventActions.Move:
                    if (!_dragging && Math.Abs(e.GetX() - _downX) > TouchSlop)
                    {
                        _dragging = true;
                        CancelChildTouch(e);
                    }
                    break;
                case MotionEventActions.Up:
                    if (_dragging)
                    {
                        _dragging = false;
                        SetCurrentItem(_currentItem + (e.GetX() < _downX ? 1 : -1), true);
                        return true;
                    }
                    break;
            }
            if (!_dragging)
            {
                base.DispatchTouchEvent(e);
            }
            return true;
        }

        private void Populate()
        {
            _dirty = false;
            if (_item != null)
            {
                _adapter.DestroyItem(this, _itemPosition, _item);
                _item = null;
            }
            if (_adapter != null && _adapter.Count > 0)
            {
                _adapter.StartUpdate(this);
                _itemPosition = _currentItem;
                _item = _adapter.InstantiateItem(this, _currentItem);
                _adapter.FinishUpdate(this);
            }
        }
    }
}
