using Android.Content;
using Android.Views;
using Android.Widget;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// A summary list row: the SummaryPanel with the item's values, then an optional trailing view
    /// (e.g. a quantity badge) at the end of the row.
    /// </summary>
    public class SummaryPanelContainer : LinearLayout
    {
        private View _trailingView;

        public SummaryPanelContainer(Context context)
            : base(context)
        {
            Orientation = Orientation.Horizontal;
            SummaryPanel = new SummaryPanel(context) { LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f) };
            AddView(SummaryPanel);
        }

        public SummaryPanel SummaryPanel { get; private set; }

        /// <summary>
        /// The view at the end of the row; setting it replaces the previous one.
        /// </summary>
        public View TrailingView
        {
            get { return _trailingView; }
            set
            {
                if (_trailingView != null)
                {
                    RemoveView(_trailingView);
                }
                _trailingView = value;
                if (value != null)
                {
                    AddView(value);
                }
            }
        }
    }
}
