/*
 * A LinearLayout of ActionButtons that share one colour scheme held by the panel. AddButton sizes
 * each new button from the screen's pixel size and two factor properties, records it in Children,
 * styles it through AttributeChild and adds it as a view. Each colour setter restyles every
 * recorded button through AttributeChildren, but only when the value actually changes. The
 * per-button methods take a button returned by AddButton as a handle. SetEnabledState keeps
 * RestorationEnabledState in step, so the panel's Enabled setter can bring back each button's own
 * state.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.Controls;
using Weltador.Uma.Controls.Calendar;
using Weltador.Uma.Controls.Calendar.Android;
using CalendarControl = Weltador.Uma.Controls.CalendarControl;

namespace com.weltatro.timetracker10.android.Control
{
    class ActionButtonPanel : LinearLayout
    {
        Context _context;
        ActionButton button;
        LinearLayout.LayoutParams ButtonPara;
        public DisplayMetrics _metrics;
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        /// <summary>
        /// Fractions of the screen size that AddButton uses. They start at 0, so buttons are 0
        /// pixels in size until these are set.
        /// </summary>
        public float ButtonWidthFactor { get; set; }
        public float ButtonHeightFactor { get; set; }
        public int ButtonWidth { get; set; }
        public int ButtonHeight { get; set; }
        public float HorizontalSpacing { get; set; }
        public float VerticalPadding { get; set; }

        /// <summary>
        /// A lazy filter over Children in the order the buttons were added, worked out again each
        /// time it is enumerated.
        /// </summary>
        IEnumerable<ActionButton> VisibleChildren => Children.Where(i => !i.Hidden);
        /// <summary>
        /// Only buttons created by AddButton are listed here, and the lookups below search this
        /// list.
        /// </summary>
        List<ActionButton> Children { get; } = new List<ActionButton>();
        readonly ActivityLock _activityLock = new ActivityLock();
        /// <summary>
        /// The starting scheme. The touched and disabled backgrounds both start as the same greyed
        /// version of the normal background.
        /// </summary>
        Color _buttonBackgroundColor = CalendarControl.Colors.WithOpacity(CalendarControl.Colors.WeltadorLightBlue, 30).AsDroidColor();
        Color _buttonTouchedBackgroundColor = CalendarControl.Colors.GrayScale(CalendarControl.Colors.WithOpacity(CalendarControl.Colors.WeltadorLightBlue, 30)).AsDroidColor();
        Color _buttonDisabledBackgroundColor = CalendarControl.Colors.GrayScale(CalendarControl.Colors.WithOpacity(CalendarControl.Colors.WeltadorLightBlue, 30)).AsDroidColor();
        Color _buttonDisabledBorderColor = CalendarControl.Colors.GrayScale(CalendarControl.Colors.WeltadorDarkBlue).AsDroidColor();
        Color _buttonNormalColor = CalendarControl.Colors.WeltadorDarkBlue.AsDroidColor();
        Color _buttonTouchedColor = CalendarControl.Colors.WeltadorLightBlue.AsDroidColor();
        Color _buttonDisabledColor = CalendarControl.Colors.DarkGray.AsDroidColor();
        bool _enabled = true;

        public ActionButtonPanel(Context context) : base(context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns a disposable token taken from _activityLock.
        /// </summary>
        public IDisposable SuspendLayout()
        {
            return _activityLock.GetLockToken();
        }

        #region Button Colors Attributes

        public Color ButtonBackgroundColor
        {
            get { return _buttonBackgroundColor; }
            set
            {
                // An unchanged value is ignored, so setting the same colour again does not restyle
                // every button. The other colour setters follow the same rule.
                if (_buttonBackgroundColor != value)
                {
                    _buttonBackgroundColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonTouchedBackgroundColor
        {
            get { return _buttonTouchedBackgroundColor; }
            set
            {
                if (_buttonTouchedBackgroundColor != value)
                {
                    _buttonTouchedBackgroundColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonDisabledBackgroundColor
        {
            get { return _buttonDisabledBackgroundColor; }
            set
            {
                if (_buttonDisabledBackgroundColor != value)
                {
                    _buttonDisabledBackgroundColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonDisabledBorderColor
        {
            get { return _buttonDisabledBorderColor; }
            set
            {
                if (_buttonDisabledBorderColor != value)
                {
                    _buttonDisabledBorderColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonNormalColor
        {
            get { return _buttonNormalColor; }
            set
            {
                if (_buttonNormalColor != value)
                {
                    _buttonNormalColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonTouchedColor
        {
            get { return _buttonTouchedColor; }
            set
            {
                if (_buttonTouchedColor != value)
                {
                    _buttonTouchedColor = value;
                    AttributeChildren();
                }
            }
        }

        public Color ButtonDisabledColor
        {
            get { return _buttonDisabledColor; }
            set
            {
                if (_buttonDisabledColor != value)
                {
                    _buttonDisabledColor = value;
                    AttributeChildren();
                }
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Turning the panel off sets every button's view Enabled to false. Turning it on
                // sets each one back to its RestorationEnabledState, so a button switched off
                // through SetEnabledState stays off.
                _enabled = value;

                foreach (var child in Children)
                {
                    // This sets the view's Enabled, not the Enable property, so it does not
                    // repaint the button.
                    child.Enabled = value ? child.RestorationEnabledState : value;
                }
            }
        }
        #endregion 

        public ActionButton AddButton()
        {
            return AddButton(string.Empty);
        }

        public ActionButton AddButton(string title)
        {
            // The screen size is read again for each new button, so each button is sized from the
            // metrics current when it is added.
            _metrics = Resources.DisplayMetrics;

            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;

            // For example, a width of 1080 px with ButtonWidthFactor 0.25 gives Floor(270.0) = 270
            // px; any fraction is dropped, never rounded up.
            ButtonWidth = (int)Math.Floor(ScreenWidth * ButtonWidthFactor);
            ButtonHeight = (int)Math.Floor(ScreenHeight * ButtonHeightFactor);

            ButtonPara = new LayoutParams(ButtonWidth, ButtonHeight);
            // Margins are 4 pixels on the left and right, with none above or below.
            ButtonPara.SetMargins(4, 0, 4, 0);

            // Enable is set in the initializer before AttributeChild runs; AttributeChild then
            // paints the button again in the panel's colours.
            var button = new ActionButton(_context) { Text = title, Enable = Enabled, RestorationEnabledState = Enabled };
            // The button is recorded and styled before it is added as a view, so it appears
            // already painted in the panel's colours.
            Children.Add(button);
            AttributeChild(button);
            AddView(button, ButtonPara);
            // Padding is cleared so the title can use the full size of the button.
            button.SetPadding(0, 0, 0, 0);

            // The returned button is the handle that the Set methods below expect.
            return button;
        }

        public void SetHiddenState(ActionButton button, bool hidden)
        {
            // The button must be one returned by this panel's AddButton.
            Children.SingleOrDefault(i => i == button).Hidden = hidden;
        }

        public void SetTitle(ActionButton button, string title)
        {
            // Single throws unless exactly one recorded button matches.
            Children.Single(i => i == button).Text = title;
        }

        public void SetEnabledState(ActionButton button, bool enabled)
        {
            // Enable repaints the button, and the restoration state is updated with it, so a later
            // Enabled = true on the panel brings back this choice.
            var child = Children.Single(i => i == button);
            child.Enable = enabled;
            child.RestorationEnabledState = enabled;
        }

        /// <summary>
        /// Called after any colour change to push the new scheme to every recorded button.
        /// </summary>
        void AttributeChildren()
        {
            foreach (var child in Children)
            {
                AttributeChild(child);
            }
        }

        /// <summary>
        /// Copies the panel scheme onto one button, fixes its text at 10 sp and repaints it in its
        /// current enabled state.
        /// </summary>
        void AttributeChild(ActionButton child)
        {
            child.BackgroundColor = ButtonBackgroundColor;
            child.NormalColor = ButtonNormalColor;
            child.DisabledborderColor = ButtonDisabledBorderColor;
            child.DisabledbackgroundColor = ButtonDisabledBackgroundColor;
            child.DisabledColor = ButtonDisabledColor;
            child.TouchedBackgroundColor = ButtonTouchedBackgroundColor;
            child.TouchColor = ButtonTouchedColor;
            child.TextSize = 10;
            child.SetEnbleStateColor(child.Enable);
        }
    }
}
