/*
 * TextView that, after its normal drawing, paints a filled circle with bold text centered in the
 * view. Value stores the value and sets CircleText from its ToString, and derived classes override
 * Value to format the text. CircleColor and TextColor are read only when drawing.
 */
using Android.Content;
using Android.Widget;
using Android.Graphics;

namespace com.weltatro.timetracker10.android.Controls
{
    public class ValueLabel<T> : TextView
    {
        Context _context;
        T _value;
        string _circleText;

        public ValueLabel(Context context) : base(context)
        {
            _context = context;
        }

        public virtual T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                CircleText = _value.ToString();
            }
        }

        public string CircleText
        {
            get { return _circleText; }
            set { _circleText = value; }
        }
        public Color CircleColor { get; set; }
        public Color TextColor { get; set; }

        protected override void OnDraw(Canvas canvas)
        {
            var centerX = (Width / 2);
            var centerY = (Height / 2);
            // Halves use integer division and the radius is 85% of half the width: a 200×100 view
            // gets center (100, 50) and radius 85.
            var radius = (int)(centerX * 0.85);

            base.OnDraw(canvas);

            var paint = new Paint { Color = CircleColor, AntiAlias = true };
            canvas.DrawCircle(centerX, centerY, radius, paint);

            paint = new Paint { Color = TextColor, TextSize = this.TextSize, AntiAlias = true };
            paint.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold));
            DrawCenterText(canvas, paint, CircleText);
        }

        void DrawCenterText(Canvas canvas, Paint paint, string text)
        {
            var clip = new Rect();
            canvas.GetClipBounds(clip);
            var height = clip.Height();
            var width = clip.Width();

            // clip is reused: it first gives the canvas size, then receives the text bounds
            // measured from the baseline.
            paint.GetTextBounds(text, 0, text.Length, clip);

            // Offsetting by the bounds' left and bottom centers the glyphs rather than the
            // baseline. For a 200×100 clip and bounds left 2, right 62, top -30, bottom 0, x =
            // 100-30-2 = 68 and y = 50+15-0 = 65.
            float mTextX = width / 2f - clip.Width() / 2f - clip.Left;
            float mTextY = height / 2f + clip.Height() / 2f - clip.Bottom;
            canvas.DrawText(text, mTextX, mTextY, paint);
        }
    }
}
