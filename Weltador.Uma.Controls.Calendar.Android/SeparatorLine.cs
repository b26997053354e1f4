/*
 * A light-grey view used as a dividing line, carrying an internal Row number.
 */
using Android.Views;
using Android.Content;
namespace Weltador.Uma.Controls.Calendar.Android
{
	class SeparatorLine : View
	{
		public SeparatorLine(Context context) : base(context)
		{
			SetBackgroundColor(global::Android.Graphics.Color.LightGray);
		}

		internal int Row { get; set; }
	}
}
