// Stand-in for Android.Views.MotionEvent (Android host API)
namespace Android.Views
{
    /// <summary>
    /// A touch event; X and Y are relative to the view receiving it.
    /// </summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            X = x;
            Y = y;
        }

        public MotionEventActions Action { get; }

        public float X { get; }

        public float Y { get; }

        public float GetX() => X;

        public float GetY() => Y;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y);
        }

        /// <summary>
        /// The same event seen from a child at (dx, dy), or with another action.
        /// </summary>
        internal MotionEvent Offset(float dx, float dy, MotionEventActions? action = null)
        {
            return new MotionEvent(action ?? Action, X - dx, Y - dy);
        }
    }
}
