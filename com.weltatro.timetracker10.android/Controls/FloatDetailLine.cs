/*
 * Detail line that shows a float formatted with ValueMask, and shows nothing for an exact zero
 * when HideWhenZero is set.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.CalendarControl;

namespace com.weltatro.timetracker10.android.Controls
{
	class FloatDetailLine : DetailLine<float>
	{
		public FloatDetailLine(Context context)
			: base(context)
		{
		}

        protected override string FormattedValue 
		{
			get
			{
				// For example, 1.5f with the default mask gives "1.50", using the current
				// culture's separator. 0.0001f is not zero, so it still prints "0.00".
				return (Value == 0 && HideWhenZero) ? string.Empty : Value.ToString(ValueMask);
			}
		}

        public string ValueMask { get; set; } = "0.00";

        public bool HideWhenZero { get; set; } = true;
	}
}
