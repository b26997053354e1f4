using Android.Content;
using Android.Widget;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// The values part of a summary row: one text line per value the SummaryDef names, read from
    /// the DataContext item.
    /// </summary>
    public class SummaryPanel : LinearLayout
    {
        private object _dataContext;
        private SummaryDef _summaryDef;

        public SummaryPanel(Context context)
            : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// The item the row shows.
        /// </summary>
        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                Bind();
            }
        }

        public SummaryDef SummaryDef
        {
            get { return _summaryDef; }
            set
            {
                if (_summaryDef == value)
                {
                    return;
                }
                _summaryDef = value;
                Bind();
            }
        }

        private void Bind()
        {
            RemoveAllViews();
            if (_dataContext == null || _summaryDef == null)
            {
                return;
            }
            foreach (var value in _summaryDef.GetValues(_dataContext))
            {
                AddView(new TextView(Context) { Text = value });
            }
        }
    }
}
