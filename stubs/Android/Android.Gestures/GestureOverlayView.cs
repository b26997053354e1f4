// Stand-in for Android.Gestures.GestureOverlayView (Android host API)
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gestures
{
    /// <summary>
    /// A frame that watches the strokes made over its children: a mostly horizontal stroke of
    /// at least 50 px becomes a gesture (the children get Cancel) and raises GesturePerformed on
    /// Up; other strokes reach the children as usual. While enabled it takes every touch.
    /// </summary>
    public class GestureOverlayView : FrameLayout
    {
        private float _downX;
        private float _downY;
        private bool _gesturing;

        public GestureOverlayView(Context context) : base(context)
        {
        }

        public GestureOverlayView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool GestureVisible { get; set; } = true;

        public event EventHandler<GesturePerformedEventArgs> GesturePerformed;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var dx = e.GetX() - _downX;
            var dy = e.GetY() - _downY;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _downX = e.GetX();
                    _downY = e.GetY();
                    _gesturing = false;
                    break;
                case MotionEventActions.Move:
                    if (!_gesturing && Math.Sqrt(dx * dx + dy * dy) >= 50 && Math.Abs(dy) < Math.Abs(dx) * Math.Tan(40 * Math.PI / 180))
                    {
                        _gesturing = true;
                        CancelChildTouch(e);
                    }
                    break;
                case MotionEventActions.Up:
                    if (_gesturing)
                    {
                        _gesturing = false;
                        GesturePerformed?.Invoke(this, new GesturePerformedEventArgs(this, new Gesture(dx, dy)));
                        return true;
                    }
                    break;
            }
            return _gesturing || base.DispatchTouchEvent(e) || Enabled;
        }

        /// <summary>
        /// Arguments of GesturePerformed.
        /// </summary>
        public class GesturePerformedEventArgs : EventArgs
        {
            public GesturePerformedEventArgs(GestureOverlayView overlay, Gesture gesture)
            {
                Overlay = overlay;
                Gesture = gesture;
            }

            public GestureOverlayView Overlay { get; }

            public Gesture Gesture { get; }
        }
    }
}
