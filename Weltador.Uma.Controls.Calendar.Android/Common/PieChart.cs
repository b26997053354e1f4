/*
 * Draws a pie chart with a text caption beneath it. The container holds two children: a ChartView
 * that paints the slices and a TextView for the caption. Both are created in the constructor and
 * positioned in OnLayout, with a square chart on top and the caption below. Slices, Caption and
 * CaptionColor pass straight through to those children. On each draw, slices with a value of zero
 * or less are dropped, and each remaining slice gets a wedge proportional to its share of the
 * total.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace Weltador.Uma.Controls.Calendar.Android.Common
{
    public class PieChart : ViewGroup
    {
        Context _context;
        public DisplayMetrics _metrics;

        /// <summary>
        /// A slice's Value is weighed against the sum of all positive values, and its Color fills
        /// its wedge.
        /// </summary>
        public struct Slice
        {
            public Color Color { get; set; }
            public float Value { get; set; }
            public bool Exploded { get; set; }
            public string Description { get; set; }
        }

        public int ScreenWidth { get; set; }

        public int ScreenHeight { get; set; }

        public PieChart(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        ChartView _chart;
        TextView _caption;
        public float ChartLayoutWidthFactor { get; set; } = 1f;

        public float CaptionLayoutHeightFactor { get; set; } = 0.5f;

        //  Container for drawing circle
        class ChartView : CalendarButton
        {
            private IEnumerable<Slice> _slices;

            public ChartView(Context context) : base(context)
            {
                Initialize();
            }

            public IEnumerable<Slice> Slices
            {
                get { return _slices; }
                set { _slices = value; }
            }

            public Color CaptionColor { get; set; }

            protected override void OnDraw(Canvas canvas)
            {
                // Radius and centre come from the smaller side and are used only for the
                // single-slice circle.
                float radius = Math.Min(Width, Height) / 2f;
                float cx = Width / 2f;
                float cy = Height / 2f;

                var slices = Slices.Where(i => i.Value > 0f);

                // A lone positive slice would be a 360-degree wedge, so it is drawn as a full
                // circle instead.
                if (slices.Count() == 1)
                {
                    var paint = new Paint
                    {
                        Color = slices.First().Color,
                        AntiAlias = true
                    };
                    canvas.DrawCircle(cx, cy, radius, paint);

                }
                if (slices.Count() < 2)
                    return;
                float left = 0;
                float top = 0;
                float right = Height;
                float bottom = Height;
                float explodeOffset = 5;
                float circleDiameter = 0;
                var sweepAngle = 360;
                // Android measures angles clockwise from three o'clock, so -90 starts the first
                // wedge at twelve o'clock.
                var startAngle = -90f;
                var valuesSum = slices.Sum(i => i.Value);

                // RectF takes left, top, right, bottom, so the wedges fill the square from (0,0)
                // to (Height,Height).
                RectF drawRect = new RectF(left, top, bottom, right);
                foreach (var slice in slices)
                {

                    // Each sweep is the slice's fraction of 360 degrees: values 1 and 3 sum to 4
                    // and give sweeps of 90 and 270. At least two positive values remain here, so
                    // the sum is never zero.
                    var s = sweepAngle * (slice.Value / valuesSum);
                    var paint = new Paint
                    {
                        Color = slice.Color,
                        AntiAlias = true
                    };

                    var a = 0.01745329251994329576923690768489 * (s / 2) - startAngle - 90;
                    var x = (int)(explodeOffset * Math.Sin(a));
                    var y = (int)(explodeOffset * Math.Cos(a));

                    // Calculate diameter
                    circleDiameter = (float)Math.Sqrt(x * x + y * y);

                    left = (int)(left + circleDiameter);
                    bottom = (int)(bottom + circleDiameter);
                    top = (int)(top + circleDiameter);
                    right = (int)(right + circleDiameter);
                    var arcrect = new RectF(left, top, bottom, right);
                    canvas.DrawArc(drawRect,
                            startAngle,
                            s,
                            true,
                            paint
                        );
                    // The next slice starts exactly where this one ended. For example, -90 + 270
                    // gives 180.
                    startAngle = s + startAngle;
                }

            }

            /// <summary>
            /// White shows through wherever no wedge is drawn.
            /// </summary>
            private void Initialize()
            {
                SetBackgroundColor(Color.White);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // ScreenWidth and ScreenHeight are refreshed from the display metrics on every layout
            // pass.
            _metrics = Resources.DisplayMetrics;
            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;
            // Padding shrinks the usable size, but children are still placed from the container's
            // origin.
            var w = Width - PaddingLeft - PaddingRight;
            var h = Height - PaddingTop - PaddingBottom;

            // The usable width becomes the side of the square chart. The usable height is then
            // added below it for the caption.
            // The chart is a w-by-w square at the top. With w = 300, it spans y 0 to 300.
            _chart.Layout(0, 0, w, w);

            // The caption is w wide and h tall; with w = 300 and h = 400 it spans y 300 to 700.
            _caption.Layout(0, w, w, w + h);


        }


        /// <summary>
        /// The chart is added before the caption, which starts with default text, a 15 sp size and
        /// 10 pixels of vertical padding.
        /// </summary>
        void Initialize()
        {
            _chart = new ChartView(_context);
            AddView(_chart);
            _caption = new TextView(_context)
            {
                Text = "WorkHours",
                Gravity = GravityFlags.Center,
            };
            _caption.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 15);
            _caption.SetTextColor(Controls.CalendarControl.Colors.WeltadorLightBlack.AsDroidColor());
            _caption.SetPadding(0, 10, 0, 10);
            AddView(_caption);
        }

        /// <summary>
        /// The chart view keeps the sequence and enumerates it afresh each time it draws.
        /// </summary>
        public IEnumerable<Slice> Slices
        {
            get
            {
                return _chart.Slices;
            }
            set
            {
                _chart.Slices = value;
            }
        }

        public string Caption
        {
            get
            {
                return _caption.Text;
            }
            set
            {
                _caption.Text = value;
            }
        }


        /// <summary>
        /// The getter reads the chart view's copy, which the setter keeps equal to the caption's
        /// text colour.
        /// </summary>
        public global::Android.Graphics.Color CaptionColor
        {
            get
            {
                return _chart.CaptionColor;
            }
            set
            {
                _caption.SetTextColor(value);
                _chart.CaptionColor = value;
            }
        }




    }
}
