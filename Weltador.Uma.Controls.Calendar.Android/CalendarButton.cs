using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using AViews = Android.Views;
using ViewGroup = Android.Views.ViewGroup;
using Android.Views.Animations;

namespace Weltador.Uma.Controls.Calendar.Android
{
    /// <summary>
    /// Custom ViewGroup with support for taps, long presses and swipes (both up and down).
    /// Swipes are detected from the touch move events.
    /// </summary>
    public class CalendarButton : ViewGroup
    {
        #region Public Events

        /// <summary>
        /// Event for single tap actions.
        /// </summary>
        public EventHandler OnTapped;

        /// <summary>
        /// Event for double tap actions.
        /// </summary>
        public EventHandler OnDoubleTapped;

        /// <summary>
        /// Event for swiping down.
        /// </summary>
        public EventHandler OnSwipedDown;

        /// <summary>
        /// Event for swiping up.
        /// </summary>
        public EventHandler OnSwipedUp;

        /// <summary>
        /// Event for long presses.
        /// </summary>
        public EventHandler OnLongPress;

        #endregion

        #region Private fields

        /// <summary>
        /// True if tap handling is enabled.
        /// </summary>
        private bool _canTap;

        /// <summary>
        /// True if double tap handling is enabled.
        /// </summary>
        private bool _canDoubleTap;

        /// <summary>
        /// True if swipe down handling is enabled.
        /// </summary>
        private bool _canSwipeDown;

        /// <summary>
        /// True if swipe up handling is enabled.
        /// </summary>
        private bool _canSwipeUp;

        /// <summary>
        /// True if long press handling is enabled.
        /// </summary>
        private bool _canLongPress;

        /// <summary>
        /// The current Y-position used during swipe detection.
        /// </summary>
        private int _preY;

        /// <summary>
        /// The number of moves recognized since down detection.
        /// </summary>
        private int _nMoves;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the button for the given context.
        /// </summary>
        public CalendarButton(Context context) : base(context)
        {
            // The constructor turns tapping on through the CanTap setter, so every new button
            // starts with HandleTap already subscribed to Click.
            Initialize();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// True if button is disabled
        /// </summary>
        public bool Disabled { get; set; }

        /// <summary>
        /// True if tap handling is enabled.
        /// </summary>
        public bool CanTap
        {
            get
            {
                return _canTap;
            }
            set
            {
                // Only a real change touches Click, so setting true twice never subscribes
                // HandleTap twice and each tap raises OnTapped once.
                if (_canTap != value)
                {
                    _canTap = value;
                    if (_canTap)
                    {
                        Click += HandleTap;
                    }
                    else
                    {
                        Click -= HandleTap;
                    }
                }
            }
        }

        /// <summary>
        /// True if double tap handling is enabled.
        /// </summary>
        public bool CanDoubleTap
        {
            get
            {
                return _canDoubleTap;
            }
            set
            {
                if (_canDoubleTap != value)
                {
                    _canDoubleTap = value;
                }
            }
        }

        /// <summary>
        /// True if swipe down handling is enabled.
        /// </summary>
        public bool CanSwipeDown
        {
            get
            {
                return _canSwipeDown;
            }
            set
            {
                if (_canSwipeDown != value)
                {
                    _canSwipeDown = value;
                }
            }
        }

        /// <summary>
        /// True if swipe up handling is enabled.
        /// </summary>
        public bool CanSwipeUp
        {
            get
            {
                return _canSwipeUp;
            }
            set
            {
                if (_canSwipeUp != value)
                {
                    _canSwipeUp = value;
                }
            }
        }

        /// <summary>
        /// True if long press handling is enabled.
        /// </summary>
        public bool CanLongPress
        {
            get
            {
                return _canLongPress;
            }
            set
            {
                if (_canLongPress != value)
                {
                    _canLongPress = value;
                    // LongClick subscription follows the flag the same way as CanTap, so long
                    // presses reach OnLongPress only while this is true.
                    if (_canLongPress)
                    {
                        LongClick += HandleLongPress;
                    }
                    else
                    {
                        LongClick -= HandleLongPress;
                    }
                }
            }
        }

        /// <summary>
        /// Color to be used as background if we are in selection mode.
        /// </summary>
        public global::Android.Graphics.Color SelectionBackgroundColor { get; set; }

        #endregion

        #region Private methods
        /// <summary>
        /// Common one for all constructors.
        /// </summary>
        private void Initialize()
        {
            CanTap = true;
        }

        /// <summary>
        /// Handles tap event
        /// </summary>
        /// <param name="e">The event arguments.</param>
        private void HandleTap(object sender, EventArgs e)
        {
            // Disabled is checked when the event fires rather than when subscribing, so toggling
            // it never changes the Click subscription.
            if (!Disabled)
            {
                OnTapped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles double tap event.
        /// </summary>
        private void HandleDoubleTap()
        {
            if (!Disabled)
            {
                OnDoubleTapped?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles long press event.
        /// </summary>
        private void HandleLongPress(object sender, EventArgs e)
        {
            if (!Disabled)
            {
                OnLongPress?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles swipe down.
        /// </summary>
        private void HandleSwipeDown()
        {
            if (!Disabled)
            {
                // Swipe flags are checked here, not in OnTouchEvent, so move counting continues
                // and resets even while swiping is off.
                if (CanSwipeDown)
                {
                    OnSwipedDown?.Invoke(this, EventArgs.Empty);
                    // The nudge animation plays after the listeners have run, and only for
                    // downward swipes.
                    AnimateSwipe();
                }
            }
        }

        /// <summary>
        /// Handles swipe up.
        /// </summary>
        private void HandleSwipeUp()
        {
            if (!Disabled)
            {
                if (CanSwipeUp)
                {
                    OnSwipedUp?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void AnimateSwipe()
        {
            var time = 160;
            // The button shifts 6 pixels down over 160 ms; upAnimation is built but only
            // downAnimation is started.
            var offset = 6;

            var downAnimation = new TranslateAnimation(0, 0, 0, offset);
            var upAnimation = new TranslateAnimation(0f, 0f, offset, 0f);
            downAnimation.Duration = time;
            upAnimation.Duration = time;

            downAnimation.AnimationEnd += (s, e) =>
            {
            };

            StartAnimation(downAnimation);
        }

        /// <summary>
        /// Child views are not positioned here, so any children stay where they were last laid out.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {

        }

        /// <summary>
        /// Event handler for touches (means Down, Move, Up).
        /// </summary>
        /// <param name="e">The motion event.</param>
        /// <returns>True if event is now handled</returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Down starts each gesture afresh from the touch point; only Move events are counted.
            if (e.Action == MotionEventActions.Down)
            {
                _nMoves = 0;
                _preY = (int)e.GetY();
            }
            else if (e.Action == (MotionEventActions.Move))
            {
                int currentY = (int)e.GetY();
                // Each move event votes +1 if the finger went lower on screen and -1 if it went
                // higher; an unchanged Y does not vote.
                if(currentY > _preY) {
                    _nMoves++;
                } else if (currentY < _preY) {
                    _nMoves--;
                }
                // The vote compares consecutive move events, not the distance from the touch
                // start, so a swipe needs event count rather than pixels.
                _preY = currentY;

                // A net 8 downward votes means a swipe down; for example 9 moves down and 1 up
                // reach +8 and fire once.
                if (_nMoves >= 8)
                {
                    HandleSwipeDown();
                    // Resetting to zero after firing lets one long drag raise several swipes, one
                    // per further net 8 moves.
                    _nMoves = 0;
                }
                if (_nMoves <= -8)
                {
                    HandleSwipeUp();
                    _nMoves = 0;
                }
            }
            // The base handler still receives every event, so Click and LongClick detection keep
            // working alongside swipe counting.
            return base.OnTouchEvent(e);
        }
        #endregion
    }
}
