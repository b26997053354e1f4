// Stand-in for Android.Views.ViewGroup (Android host API)
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// A view holding children: the tree, layout params, child measuring and touch dispatch
    /// (a touch goes to the topmost child under it unless OnInterceptTouchEvent takes it).
    /// </summary>
    public abstract partial class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();
        private View _touchTarget;

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        #region Children
        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        /// <summary>
        /// Builds a plain LayoutParams, which AddView converts when CheckLayoutParams rejects it;
        /// Android sets the size on GenerateDefaultLayoutParams() instead.
        /// </summary>
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        /// <summary>
        /// Adds a child; a view that already has a parent is refused, as on the device.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.LayoutParameters = CheckLayoutParams(@params) ? @params : GenerateLayoutParams(@params);
            _children.Insert(index < 0 ? _children.Count : index, child);
            child.Parent = this;
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
                RequestLayout();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }
            _children.Clear();
            RequestLayout();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
        #endregion

        #region Layout params and measuring
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        /// <summary>
        /// The spec a child gets from this view's spec, the padding used and its own size wish.
        /// </summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec);
            var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0)
            {
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            }
            if (childDimension == LayoutParams.MatchParent)
            {
                return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, mode);
            }
            return mode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters;
            // A child whose params are not MarginLayoutParams is measured with zero margins here;
            // Android casts the params and throws for such a child.
            var m = lp as MarginLayoutParams;
            child.Measure(GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (var child in _children.ToArray())
            {
                if (child.Visibility == ViewStates.Visible)
                {
                    child.Draw(canvas);
                }
            }
        }
        #endregion

        #region Touch
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// A Down picks the topmost visible child under the finger that takes it; the rest of the
        /// gesture goes to that child (moved into its coordinates) or to this view.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Only Down starts a gesture here, so a further finger's pointer-down takes the path
            // below; Android can route it to another child.
            if (e.Action == MotionEventActions.Down)
            {
                _touchTarget = null;
                // Disallow-intercept requests from children are not consulted here; Android skips
                // OnInterceptTouchEvent when a child has asked it to.
                if (!OnInterceptTouchEvent(e))
                {
                    for (var i = _children.Count - 1; i >= 0; i--)
                    {
                        var child = _children[i];
                        // The hit test uses the child's bounds as they stand, ignoring scroll
                        // offset and child transforms such as rotation, which Android takes into
                        // account.
                        if (child.Visibility == ViewStates.Visible && e.GetX() >= child.Left && e.GetX() < child.Right && e.GetY() >= child.Top && e.GetY() < child.Bottom
                            && child.DispatchTouchEvent(e.Offset(child.Left, child.Top)))
                        {
                            _touchTarget = child;
                            return true;
                        }
                    }
                }
                return base.DispatchTouchEvent(e);
            }
            if (_touchTarget != null)
            {
                var target = _touchTarget;
                if (OnInterceptTouchEvent(e))
                {
                    _touchTarget = null;
                    target.DispatchTouchEvent(e.Offset(target.Left, target.Top, MotionEventActions.Cancel));
                    return true;
                }
                return target.DispatchTouchEvent(e.Offset(target.Left, target.Top));
            }
            return base.DispatchTouchEvent(e);
        }

        /// <summary>
        /// Sends Cancel to the child holding the gesture and keeps the rest of it here.
        /// </summary>
        internal void CancelChildTouch(MotionEvent e)
        {
            _touchTarget?.DispatchTouchEvent(e.Offset(_touchTarget.Left, _touchTarget.Top, MotionEventActions.Cancel));
            _touchTarget = null;
        }
        #endregion
    }
}
