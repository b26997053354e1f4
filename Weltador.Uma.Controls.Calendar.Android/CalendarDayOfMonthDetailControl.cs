/*
 * An empty view group: it keeps the context, but Initialize, OnLayout and PerformLayout have empty
 * bodies, so no children are created or placed.
 */
using Android.Content;
using Android.Views;

namespace Weltador.Uma.Controls.Calendar.Android
{
	public class CalendarDayOfMonthDetailControl : ViewGroup
	{
		private Context _context;

		public CalendarDayOfMonthDetailControl(Context context)
			: base(context)
		{
			_context = context;
			Initialize(context);
		}
		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
		}
		public virtual void PerformLayout(bool changed, int l, int t, int r, int b)
		{
		}
		private void Initialize(Context context)
		{
		}
	}
}
