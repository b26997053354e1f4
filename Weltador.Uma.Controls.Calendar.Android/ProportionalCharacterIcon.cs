/*
 * A bold, non-clickable button that shows one character on a colored shape whose corners follow
 * Style: round, rounded square or square. Color, Icon and FontSize apply to the text as soon as
 * they are set. BackgroundColor fills the shape and installs it as the background.
 */
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Color = Android.Graphics.Color;
using Math = System.Math;

namespace Weltador.Uma.Controls.Calendar.Android
{
    public class ProportionalCharacterIcon : AppCompatButton
	{
		public enum DisplayStyle
		{
			Square,
			RoundedSquare,
			Round
		}
		private Context _context;
		private GradientDrawable _buttonShape;
		private Color _backgroundColor;
		private Color _textColor;
		private string _text = string.Empty;
		private DisplayStyle _style = DisplayStyle.Round;
		private int _fontSize = 10;

		public ProportionalCharacterIcon(Context context) : base(context)
		{
			_context = context;
			Initialize();
		}
		public DisplayStyle Style
		{
			get
			{
				return _style;
			}
			set
			{
				// Changing the style does not redraw; the new corner radius is applied at the next
				// OnLayout.
				if(_style != value)
				{
					_style = value;
				}
			}
		}
		public global::Android.Graphics.Color BackgroundColor
		{
			get
			{
				return _backgroundColor;
			}
			set
			{
				_backgroundColor = value;
				_buttonShape.SetColor(_backgroundColor);
			    Background = _buttonShape;
			}
		}
		public global::Android.Graphics.Color Color
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
				SetTextColor(_textColor);
			}
		}
		public char Icon
		{
			get
			{
			    // Returns the null character when no icon has been set.
			    return _text.FirstOrDefault();
			}
			set
			{
				_text = value.ToString();
				Text = _text;
			}
		}
		public int FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				_fontSize = value;
				// Size is in scale-independent pixels, 10 by default.
				SetTextSize(ComplexUnitType.Sp, _fontSize);
			}
		}
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);

            // The radius comes from the shorter side: for 40x60, Round gives 20, RoundedSquare 10
            // and Square 0.
            var side = Math.Min(Width, Height);

            var radius = Style == DisplayStyle.Round
				? side / 2f
				: Style == DisplayStyle.RoundedSquare ? side / 4f : 0;

            _buttonShape.SetCornerRadius(radius);
		}
		private void Initialize()
		{
			_buttonShape = new GradientDrawable();
			// The background stays transparent until BackgroundColor first installs the shape.
			SetBackgroundColor(global::Android.Graphics.Color.Transparent);
			SetTextSize(ComplexUnitType.Sp, _fontSize);
			SetTypeface(null, TypefaceStyle.Bold);
			SetPadding(0, 0, 0, 0);
			Clickable = false;
		}
	}
}
