// Stand-in for Android.Widget.TextView (Android host API)
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A view showing text; measured at 0.55 of the text size per character and 1.25 per line.
    /// </summary>
    public class TextView : View
    {
        private string _text = string.Empty;
        private float _textSizePx;
        private int _fixedWidth = -1;

        public TextView(Context context) : base(context)
        {
            SetTextSize(ComplexUnitType.Sp, 14);
        }

        public TextView(Context context, IAttributeSet attrs) : this(context)
        {
        }

        /// <summary>
        /// Setting raises TextChanged and AfterTextChanged.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                var before = _text;
                _text = value ?? string.Empty;
                RequestLayout();
                TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, before.Length, _text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public InputTypes InputType { get; set; }

        public Typeface Typeface { get; private set; }

        public PaintFlags PaintFlags { get; set; }

        public int CurrentTextColor { get; private set; } = Color.Black;

        /// <summary>
        /// In pixels when read; in sp when set.
        /// </summary>
        public float TextSize
        {
            get { return _textSizePx; }
            set { SetTextSize(ComplexUnitType.Sp, value); }
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// The drawable resources shown left, top, right and bottom of the text (0: none).
        /// </summary>
        public int[] CompoundDrawables { get; private set; } = new int[4];

        public void SetText(string text) => Text = text;

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => CompoundDrawables = new[] { left, top, right, bottom };

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            _textSizePx = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
            RequestLayout();
        }

        public void SetTextColor(Color color) => CurrentTextColor = color;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);

        /// <summary>
        /// Makes the view exactly this many pixels wide.
        /// </summary>
        public void SetWidth(int pixels)
        {
            _fixedWidth = pixels;
            RequestLayout();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Unlike Android, which sizes an empty view to fit its hint and measures with font
            // metrics, this width counts only the text's characters.
            var textWidth = (int)Math.Ceiling(_text.Length * _textSizePx * 0.55f);
            var width = ResolveSize(_fixedWidth >= 0 ? _fixedWidth : textWidth + PaddingLeft + PaddingRight, widthMeasureSpec);
            var inner = Math.Max(1, width - PaddingLeft - PaddingRight);
            // Unlike Android, which breaks lines at words and at newlines and so can need more
            // lines, this count assumes text breaks anywhere and fills each line.
            var lines = Math.Max(1, (int)Math.Ceiling(textWidth / (float)inner));
            var height = ResolveSize((int)Math.Ceiling(lines * _textSizePx * 1.25f) + PaddingTop + PaddingBottom, heightMeasureSpec);
            SetMeasuredDimension(width, height);
        }
    }
}
