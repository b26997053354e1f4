// Stand-in for Android.Views.View (Android host API)
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    /// <summary>
    /// A node of the view tree: bounds from the layout pass, measure/layout/draw hooks, and click,
    /// long-click and touch handling as on the device.
    /// </summary>
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        /// <summary>
        /// Touch slop: how far a finger may leave a pressed view before the press is dropped.
        /// </summary>
        internal const int TouchSlop = 24;

        #region Fields
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private bool _pressed;
        private bool _longPressed;
        private EventHandler _click;
        private EventHandler<LongClickEventArgs> _longClick;
        private ViewGroup.LayoutParams _layoutParameters;
        #endregion

        #region Constructors
        public View(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// attrs is ignored here, while Android's View reads attributes such as id, padding and
        /// visibility from it.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }
        #endregion

        #region Properties
        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public IViewParent Parent { get; internal set; }

        public Resources Resources => Context?.Resources ?? Resources.System;

        public virtual ViewStates Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool NestedScrollingEnabled { get; set; }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get { return _layoutParameters; }
            set
            {
                _layoutParameters = value;
                RequestLayout();
            }
        }

        public Drawable Background { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public float Rotation { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }
        #endregion

        #region Events
        /// <summary>
        /// Adding a click handler makes the view clickable, as setting a listener does.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                Clickable = true;
                _click += value;
            }
            remove { _click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add
            {
                LongClickable = true;
                _longClick += value;
            }
            remove { _longClick -= value; }
        }

        public event EventHandler<TouchEventArgs> Touch;
        #endregion

        #region Methods
        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        /// <summary>
        /// Unlike Android, this does not request a new layout, so new padding only takes effect at
        /// a layout pass started elsewhere.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// This does nothing here, while Android schedules a redraw.
        /// </summary>
        public void Invalidate()
        {
        }

        /// <summary>
        /// The base does nothing here, while Android's View.requestLayout marks this view and calls
        /// the parent's RequestLayout so that a layout pass follows.
        /// </summary>
        public virtual void RequestLayout()
        {
        }

        public void RefreshDrawableState()
        {
        }

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public bool PerformClick()
        {
            if (_click == null)
            {
                return false;
            }
            _click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Raises LongClick; the handlers' Handled (true unless they clear it) is the result.
        /// </summary>
        public bool PerformLongClick()
        {
            if (_longClick == null)
            {
                return false;
            }
            var args = new LongClickEventArgs(true);
            _longClick(this, args);
            return args.Handled;
        }

        public void StartAnimation(Animations.Animation animation) => animation.Run();

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
        #endregion

        #region Measure, layout and draw
        /// <summary>
        /// There is no cache and no check here: Android skips OnMeasure when the specs and layout
        /// request are unchanged, and throws if OnMeasure fails to call SetMeasuredDimension.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Android passes the suggested minimum size, from the minimum width or the background
            // size, instead of 0.
            SetMeasuredDimension(GetDefaultSize(0, widthMeasureSpec), GetDefaultSize(0, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        /// <summary>
        /// The spec size unless the spec is unspecified.
        /// </summary>
        public static int GetDefaultSize(int size, int measureSpec)
        {
            return MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }

        /// <summary>
        /// The desired size fitted to the spec.
        /// </summary>
        public static int ResolveSize(int size, int measureSpec)
        {
            var specSize = MeasureSpec.GetSize(measureSpec);
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.Exactly: return specSize;
                case MeasureSpecMode.AtMost: return Math.Min(size, specSize);
                default: return size;
            }
        }

        /// <summary>
        /// Sets the bounds (relative to the parent) and runs OnLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>
        /// Background is not drawn here, while Android's View.draw paints it before OnDraw, and
        /// draws scroll bars and foreground after the children.
        /// </summary>
        public void Draw(Canvas canvas)
        {
            OnDraw(canvas);
            DispatchDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void DispatchDraw(Canvas canvas)
        {
        }

        /// <summary>
        /// Draws this view only (not its children), for the device's screen text.
        /// </summary>
        internal void DrawSelf(Canvas canvas) => OnDraw(canvas);
        #endregion

        #region Touch
        /// <summary>
        /// Touch handlers first, then OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return OnTouchEvent(e);
        }

        /// <summary>
        /// Clickable views take the touch: Up after Down raises Click unless the finger left the
        /// view or a long press was performed.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable && !LongClickable)
            {
                return false;
            }
            if (!Enabled)
            {
                return true;
            }
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _pressed = true;
                    _longPressed = false;
                    Host.Device.Current.PressedView = this;
                    break;
                case MotionEventActions.Move:
                    if (_pressed && (e.GetX() < -TouchSlop || e.GetY() < -TouchSlop || e.GetX() >= Width + TouchSlop || e.GetY() >= Height + TouchSlop))
                    {
                        CancelPress();
                    }
                    break;
                case MotionEventActions.Up:
                    if (_pressed && !_longPressed && Clickable)
                    {
                        PerformClick();
                    }
                    CancelPress();
                    break;
                case MotionEventActions.Cancel:
                    CancelPress();
                    break;
            }
            return true;
        }

        /// <summary>
        /// The long-press timeout of a held press has passed.
        /// </summary>
        internal void OnLongPressTimeout()
        {
            if (_pressed && LongClickable)
            {
                _longPressed = PerformLongClick();
            }
        }

        private void CancelPress()
        {
            _pressed = false;
            if (Host.Device.Current?.PressedView == this)
            {
                Host.Device.Current.PressedView = null;
            }
        }
        #endregion
    }
}
