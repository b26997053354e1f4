// Stand-in for Android.Widget.AbsListView (Android host API)
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A vertical list of all the adapter's item views (rebuilt when the data changes); a tap on
    /// a row raises ItemClick.
    /// </summary>
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        private readonly Observer _observer;
        private IListAdapter _adapter;
        private bool _dataChanged;
        private int _downPosition = -1;

        protected AbsListView(Context context) : base(context)
        {
            _observer = new Observer(this);
        }

        protected AbsListView(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public override IListAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(_observer);
                _dataChanged = true;
                RequestLayout();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_dataChanged)
            {
                Populate();
            }
            var height = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var lp = child.LayoutParameters;
                child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, ViewGroup.LayoutParams.MatchParent),
                    lp.Height >= 0 ? MeasureSpec.MakeMeasureSpec(lp.Height, MeasureSpecMode.Exactly) : MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                height += child.Visibility == ViewStates.Gone ? 0 : child.MeasuredHeight;
            }
            SetMeasuredDimension(GetDefaultSize(0, widthMeasureSpec), ResolveSize(height + PaddingTop + PaddingBottom, heightMeasureSpec));
        }

        /// <summary>
        /// Rows stack from the top padding with no scroll offset, so this list never scrolls;
        /// Android lists scroll their rows.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var y = PaddingTop;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility != ViewStates.Gone)
                {
                    child.Layout(PaddingLeft, y, PaddingLeft + child.MeasuredWidth, y + child.MeasuredHeight);
                    y += child.MeasuredHeight;
                }
            }
        }

        /// <summary>
        /// Moves neither scroll the list nor cancel the tap, and there is no touch slop, pressed
        /// state or long press as on Android.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _downPosition = PositionAt(e.GetY());
                    break;
                case MotionEventActions.Up:
                    if (_downPosition >= 0 && PositionAt(e.GetY()) == _downPosition)
                    {
                        // The child index is used as the adapter position, which holds because
                        // Populate adds one child per item from position 0; Android adds the first
                        // visible position.
                        PerformItemClick(GetChildAt(_downPosition), _downPosition, _adapter.GetItemId(_downPosition));
                    }
                    _downPosition = -1;
                    break;
                case MotionEventActions.Cancel:
                    _downPosition = -1;
                    break;
            }
            return true;
        }

        private int PositionAt(float y)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (y >= GetChildAt(i).Top && y < GetChildAt(i).Bottom)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Asks the adapter for every item view, handing back the old view at the same position
        /// (all item views are of one type).
        /// </summary>
        private void Populate()
        {
            _dataChanged = false;
            var old = new List<View>();
            for (var i = 0; i < ChildCount; i++)
            {
                old.Add(GetChildAt(i));
            }
            RemoveAllViews();
            for (var i = 0; i < (_adapter?.Count ?? 0); i++)
            {
                AddView(_adapter.GetView(i, i < old.Count ? old[i] : null, this));
            }
        }

        /// <summary>
        /// Marks the list for rebuilding when its adapter's data changes.
        /// </summary>
        private sealed class Observer : DataSetObserver
        {
            private readonly AbsListView _owner;

            public Observer(AbsListView owner)
            {
                _owner = owner;
            }

            public override void OnChanged()
            {
                _owner._dataChanged = true;
                _owner.RequestLayout();
            }
        }
    }
}
