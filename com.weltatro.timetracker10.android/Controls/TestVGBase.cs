/*
 * CalendarButton subclass with two empty hooks: InitializeDetails, called from the constructor,
 * and PerformLayout, called after the base layout on each OnLayout. AddDetailView adds a direct
 * child view.
 */
using Android.Content;
using Weltador.Uma.Controls.Calendar.Android;

namespace com.weltatro.timetracker10.android.Controls
{
    internal class TestVGBase : CalendarButton
    {
        Context _context;

        public TestVGBase(Context context) : base(context)
        {
            _context = context;

            // A virtual call here runs a subclass override before that subclass's constructor
            // body.
            InitializeDetails(context);
        }


        protected virtual void PerformLayout(bool changed, int l, int t, int r, int b)
        {
            
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            PerformLayout(changed, l, t, r, b);
        }

        protected virtual void InitializeDetails(Context context)
        {
            
        }

        public void AddDetailView(Android.Views.View view)
        {
            this.AddView(view);
        }
    }
}
