// Stand-in for Android.Graphics.Canvas (Android host API)
using System;
using System.Collections.Generic;

namespace Android.Graphics
{
    /// <summary>
    /// A drawing surface that draws nothing but keeps the texts, circles and arcs drawn on it.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        private int _width;
        private int _height;

        public Canvas(Bitmap bitmap)
        {
            _width = bitmap.Width;
            _height = bitmap.Height;
        }

        internal Canvas(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// The texts drawn so far, in order, with circles as ●colour and arcs as ◔colour sweep°.
        /// </summary>
        public IList<string> DrawnTexts { get; } = new List<string>();

        public bool GetClipBounds(Rect bounds)
        {
            bounds.Set(0, 0, _width, _height);
            return true;
        }

        public void DrawText(string text, float x, float y, Paint paint) => DrawnTexts.Add(text);

        public void DrawCircle(float cx, float cy, float radius, Paint paint) => DrawnTexts.Add("●" + paint.Color);

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) => DrawnTexts.Add("◔" + paint.Color + " " + Math.Round(sweepAngle) + "°");
    }
}
