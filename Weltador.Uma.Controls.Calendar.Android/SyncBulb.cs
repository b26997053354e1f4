/*
 * A non-clickable button drawn as a colored circle or pill. Its shape drawable is filled by
 * BackgroundColor and installed as the background when that color is set.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;
using Android.Util;
using Color = Android.Graphics.Color;
using Math = System.Math;

namespace Weltador.Uma.Controls.Calendar.Android
{
	public class SyncBulb : AppCompatButton
	{
		private Context _context;
		private GradientDrawable _buttonShape;
		private Color _backgroundColor;

		public SyncBulb(Context context) : base(context)
		{
			_context = context;
			Initialize();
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
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);
			// The radius is half the shorter side, so 24x24 becomes a circle of radius 12 and
			// 24x40 a pill.
			var radius = Math.Min(Width, Height) / 2f;
			_buttonShape.SetCornerRadius(radius);
		}
		private void Initialize()
		{
			_buttonShape = new GradientDrawable();
			// The background stays transparent until BackgroundColor installs the shape.
			SetBackgroundColor(Color.Transparent);
			SetPadding(0, 0, 0, 0);
			Clickable = false;
		}
	}
}
