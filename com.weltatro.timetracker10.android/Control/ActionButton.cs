/*
 * A button that draws itself with one rounded GradientDrawable and repaints it in three colour
 * schemes: normal, touched and disabled. The colours are plain fields set from outside. The Enable
 * setter and SetEnbleStateColor choose between normal and disabled, and OnTouchEvent switches to
 * the touched scheme on press and back on release. Every repaint reassigns the same shape as
 * Background and sets the text colour through BaseTextColor, so the fill, border and text always
 * change together.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.weltatro.timetracker10.android.Control
{
    class ActionButton : AppCompatButton
    {
        Context _context;
        GradientDrawable _buttonShape;
        Color _backgroundColor, _TouchedbackgroundColor, _DisabledbackgroundColor, _DisabledborderColor;
        Color _disabledColor, _touchedColor, _normalColor;
        bool _hidden;
        bool _enable;
        float _textSize;
        Color _baseTextColor;
        /// <summary>
        /// Holds the enabled state that the owning panel gives back to this button when the panel
        /// is enabled again; nothing inside this class reads it.
        /// </summary>
        internal bool RestorationEnabledState { get; set; } = true;

        public ActionButton(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        /// <summary>
        /// Builds the single shape reused for every state, with 8 pixel corners. It has to run in
        /// the constructor, because the Enable setter and the touch handling both use _buttonShape.
        /// </summary>
        void Initialize()
        {
            _buttonShape = new GradientDrawable();
            _buttonShape.SetCornerRadius(8f);
        }

        /// <summary>
        /// Restyles only while Enable is true, so a disabled button keeps its disabled look. The
        /// event is always passed on to the base class, and its result is returned unchanged.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enable)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        _buttonShape.SetColor(TouchedBackgroundColor);
                        // The border is 1 pixel wide and takes the touch colour, as the text does.
                        _buttonShape.SetStroke(1, TouchColor);
                        BaseTextColor = TouchColor;
                        Background = _buttonShape;
                        break;
                    // A cancelled touch ends like an Up, so the touched colours do not stay.
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        _buttonShape.SetColor(BackgroundColor);
                        _buttonShape.SetStroke(1, NormalColor);
                        BaseTextColor = NormalColor;
                        Background = _buttonShape;
                        break;
                    default:
                        break;
                }
            }

            return base.OnTouchEvent(e);
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        public Color TouchedBackgroundColor
        {
            get { return _TouchedbackgroundColor; }
            set { _TouchedbackgroundColor = value; }
        }

        public Color DisabledbackgroundColor
        {
            get { return _DisabledbackgroundColor; }
            set { _DisabledbackgroundColor = value; }
        }

        public Color DisabledborderColor
        {
            get { return _DisabledborderColor; }
            set { _DisabledborderColor = value; }
        }

        public Color DisabledColor
        {
            get { return _disabledColor; }
            set { _disabledColor = value; }
        }

        public Color TouchColor
        {
            get { return _touchedColor; }
            set { _touchedColor = value; }
        }

        public Color NormalColor
        {
            get { return _normalColor; }
            set { _normalColor = value; }
        }

        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                _hidden = value;

                if (value)
                {
                    // Invisible rather than Gone, so a hidden button keeps its space in the
                    // layout.
                    Visibility = ViewStates.Invisible;
                }
                else
                {
                    Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Setting it also sets Clickable and repaints at once, even when the value has not
        /// changed.
        /// </summary>
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;

                if (_enable)
                {
                    Clickable = true;
                }
                else
                {
                    Clickable = false;
                }

                SetEnbleStateColor(_enable);
            }
        }

        /// <summary>
        /// Paints the normal or disabled scheme without changing _enable or Clickable, so the panel
        /// can call it to refresh the colours after it changes them.
        /// </summary>
        public void SetEnbleStateColor(bool enable)
        {
            if (enable)
            {
                _buttonShape.SetColor(BackgroundColor);
                _buttonShape.SetStroke(1, NormalColor);
                BaseTextColor = NormalColor;
                Background = _buttonShape;
            }
            else
            {
                _buttonShape.SetColor(DisabledbackgroundColor);
                _buttonShape.SetStroke(1, DisabledborderColor);
                BaseTextColor = DisabledColor;
                Background = _buttonShape;
            }
        }

        /// <summary>
        /// The value is in sp and is applied with SetTextSize; the getter returns the stored
        /// number, not the view's current size in pixels.
        /// </summary>
        public float TextSize
        {
            get { return _textSize; }
            set { _textSize = value; SetTextSize(ComplexUnitType.Sp, _textSize); }
        }

        /// <summary>
        /// Stores the colour and applies it to the text in one step.
        /// </summary>
        public Color BaseTextColor
        {
            get { return _baseTextColor; }
            set { _baseTextColor = value; SetTextColor(_baseTextColor); }
        }
    }
}
