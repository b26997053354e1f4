using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Framework.UI;
using Weltador.Uma.UI.Controls;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// A screen that lists items of one type in Items.Sort order, each row showing the values of
    /// the SummaryDef; a row tap calls OnItemSelected. Its Layout action opens the list designer,
    /// and the layout picked there is used at once.
    /// </summary>
    public abstract class SummaryListActivity<TItem> : UmaActivity
    {
        #region Fields

        private ISummaryDefController _summaryDefController;
        private SummaryListAdapter<TItem> _adapter;
        private NestedScrollingListView _listView;

        #endregion

        protected SummaryListActivity()
        {
            Items = new SummaryItemCollection<TItem>();
            Items.Changed += (sender, e) => _adapter?.NotifyDataSetChanged();
        }

        #region Properties

        /// <summary>
        /// The listed items; rows follow Items.Sort.
        /// </summary>
        public SummaryItemCollection<TItem> Items { get; private set; }

        /// <summary>
        /// Which values the rows show: the one passed to Initialize, else the UI controller's.
        /// </summary>
        public SummaryDef SummaryDef { get; private set; }

        /// <summary>
        /// Shown above the list while the screen loads.
        /// </summary>
        public ProgressBar ProgressBar { get; private set; }

        /// <summary>
        /// Makes the rows; assigning one binds the list to it and to Items.
        /// </summary>
        public SummaryListAdapter<TItem> Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                _adapter.Items = Items;
                _listView.Adapter = _adapter;
            }
        }

        #endregion

        /// <summary>
        /// Takes the UI controller (the source of the SummaryDef and of the designer). Not an
        /// injection method: the screens call it from their own.
        /// </summary>
        public void Initialize(IUiController uiController, SummaryDef summaryDef = null)
        {
            _summaryDefController = (ISummaryDefController)uiController;
            SummaryDef = summaryDef ?? _summaryDefController.GetSummaryDef(typeof(TItem));
        }

        /// <summary>
        /// Called with the item of a tapped row.
        /// </summary>
        protected virtual void OnItemSelected(TItem item)
        {
        }

        /// <summary>
        /// Builds the progress bar and, inside a parent group, the list. The list's id is the
        /// screen's own "lv" + class name id when the app has one, else "Details".
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var listId = Resources.GetIdentifier("lv" + GetType().Name, "id", PackageName);
            _listView = new NestedScrollingListView(this) { Id = listId != 0 ? listId : Resources.GetIdentifier("Details", "id", PackageName) };
            _listView.ItemClick += (sender, e) => OnItemSelected(Items[e.Position]);
            ProgressBar = new ProgressBar(this) { Visibility = ViewStates.Gone };
            var content = new LinearLayout(this) { Orientation = Orientation.Vertical };
            content.AddView(ProgressBar);
            content.AddView(_listView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            SetContentView(content);
            AddActionMenuItem(new ActionMenuItem(UmaStrings.Layout, null) { ShowAsAction = ShowAsAction.Always, OnSelected = async (item, menuItem) => await DesignLayoutAsync() });
        }

        /// <summary>
        /// Opens the designer; when a layout was picked, the rows show it.
        /// </summary>
        private async Task DesignLayoutAsync()
        {
            if (await _summaryDefController.DesignSummaryDef(typeof(TItem), Items.Cast<object>().ToList()))
            {
                SummaryDef = _summaryDefController.GetSummaryDef(typeof(TItem));
                if (_adapter != null)
                {
                    _adapter.SummaryDef = SummaryDef;
                    _adapter.NotifyDataSetChanged();
                }
            }
        }
    }
}
