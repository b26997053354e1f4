/*
 * Subclass of TestVGBase that adds a single StateDisplay as a detail view and stretches it over
 * the rectangle passed to each layout pass.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;

namespace com.weltatro.timetracker10.android.Controls
{
    class TestVG : TestVGBase
    {
        #region ***** Construction & Initialization ***** 
        public TestVG(Context context) : base(context)
        {
            _context = context;
        }
        #endregion

        #region ***** Members *****
        private Context _context;
        StateDisplay _stateDisplay;
        #endregion

        #region ***** Layout (non-Docblock) *****
        protected override void PerformLayout(bool changed, int l, int t, int r, int b) 
        {
            base.PerformLayout(changed, l, t, r, b);

            // _stateDisplay is created in InitializeDetails, which must have run before the first
            // layout because this line dereferences it.
            _stateDisplay.Layout(l, t, r, b);
        }
        #endregion

        #region ***** Initialization *****
        protected override void InitializeDetails(Context context)
        {
            _stateDisplay = new StateDisplay(context);
            AddDetailView(_stateDisplay);
        }
        #endregion
    }
}
