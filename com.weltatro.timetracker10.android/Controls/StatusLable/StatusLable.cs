/*
 * Vertical status column: a status pill and a sync pill separated by 50 px spacers. Each pill is a
 * bold centered TextView whose GradientDrawable background is rounded into a pill or circle on
 * layout. StatusText decides which pill carries text: the marker SYNC_REQ blanks the status pill
 * and shows the localized syncing text on an orange sync pill. Any other value goes to the status
 * pill and clears the sync pill. StatusBackgroundColor colors only the status pill.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using System;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Controls.StatusLable
{

    internal class statusLableIcon : TextView
    {
        Context _context;
        Android.Graphics.Drawables.GradientDrawable _buttonShape;
        string _text;
        /// <summary>
        /// Colors take effect only when their setters run; until BackgroundColor is set, the view
        /// keeps the transparent background from Initialize.
        /// </summary>
        Color _backgroundColor = Color.Transparent;
        Color _textColor = Color.Black;

        public statusLableIcon(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                // The same GradientDrawable is recolored and installed again, so the corner radius
                // from the last OnLayout stays.
                _buttonShape.SetColor(_backgroundColor);
                this.Background = _buttonShape;
            }
        }

        public Color Color
        {
            get { return _textColor; }
            set
            {
                _textColor = value;
                this.SetTextColor(_textColor);
            }
        }

        public string Icon
        {
            get { return _text; }
            set
            {
                _text = value;
                this.Text = _text;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // Half the shorter side rounds the ends fully: a 291×50 px view gets radius 25 and
            // becomes a pill, and a square view becomes a circle.
            var cornerRadius = Math.Min(this.Width, this.Height) / 2f;
            _buttonShape.SetCornerRadius(cornerRadius);
        }

        void Initialize()
        {
            _buttonShape = new Android.Graphics.Drawables.GradientDrawable();
            this.Gravity = GravityFlags.Center;
            this.SetBackgroundColor(Color.Transparent);
            this.SetTextSize(Android.Util.ComplexUnitType.Sp, 12);
            this.SetTypeface(null, TypefaceStyle.Bold);
            this.SetPadding(0,0,0,0);
        }

    }

    internal class StatusLables : LinearLayout
    {
        Context _context;
        statusLableIcon _stutusIcon;
        statusLableIcon _syncIcon;

        public Android.Util.DisplayMetrics _metrics;
        /// <summary>
        /// Read only in Initialize during construction; at 1080 px screen width every part of the
        /// column is floor(1080×0.27)=291 px wide.
        /// </summary>
        public float TextViewWidthFactor { get; set; } = 0.27f; 

        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }

        private string _statusText;
        private Color _statusBackgroundColor;
        public string StatusText
        {
            get { return _statusText; }
            set
            {
                _statusText = value;
                // The comparison is ordinal on the literal, so null, other casing or any other
                // text takes the else branch.
                if ("SYNC_REQ".Equals(value))
                {
                    _stutusIcon.Icon = String.Empty;
                    _syncIcon.Icon = TimeTracker.Localisation.Resources.Syncing;
                    _syncIcon.BackgroundColor = Colors.WeltadorWarnOrange.AsDroidColor();

                }
                else
                {
                    _stutusIcon.Icon = value;
                    _syncIcon.Icon = String.Empty;
                    _syncIcon.BackgroundColor = Colors.Transparent.AsDroidColor();
                }
                
            }

        }
        public Color StatusBackgroundColor
        {
            get { return _statusBackgroundColor; }
            set {
                _statusBackgroundColor = value;
                // Only the status pill is recolored; the sync pill's background is set by
                // StatusText.
                _stutusIcon.BackgroundColor = _statusBackgroundColor;
            }
        }

        public StatusLables(Context context) : base(context)
        {
            _context = context;

            Initialize();
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
        }

        void Initialize()
        {
            Orientation = Android.Widget.Orientation.Vertical;
            _metrics = Resources.DisplayMetrics;
            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;

            var start = new LinearLayout(this._context);
            // The spacer above the status pill is fixed at 50 px high whatever the screen size.
            start.LayoutParameters = new LayoutParams((int)Math.Floor(ScreenWidth * TextViewWidthFactor), 50);
            AddView(start);

            _stutusIcon = new statusLableIcon(_context);
            // The status pill's height wraps its text, unlike the sync pill below, which is fixed
            // at 50 px.
            _stutusIcon.LayoutParameters = new ViewGroup.LayoutParams((int)Math.Floor(ScreenWidth * TextViewWidthFactor), ViewGroup.LayoutParams.WrapContent);
            AddView(_stutusIcon);

            var middle = new LinearLayout(_context);
            middle.LayoutParameters = new LayoutParams((int)Math.Floor(ScreenWidth * TextViewWidthFactor), 50);
            AddView(middle);

            _syncIcon = new statusLableIcon(_context);
            _syncIcon.LayoutParameters = new ViewGroup.LayoutParams((int)Math.Floor(ScreenWidth * TextViewWidthFactor), 50);
            // White text on the sync pill sits on the orange background that StatusText assigns.
            _syncIcon.Color = Color.White;
            AddView(_syncIcon);
        }
    }
}
