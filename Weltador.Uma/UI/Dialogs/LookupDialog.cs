using Android.App;
using Android.Views;
using Android.Widget;
using Weltador.Uma.UI.Controls.Input;
using Weltador.Uma.UI.Lists;
using Weltador.Uma.UI.Summaries;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.UI.Dialogs
{
    /// <summary>
    /// Lists the items of a lookup request under its title; tapping one closes the dialog with it,
    /// Cancel closes it without a pick.
    /// </summary>
    public class LookupDialog : DialogBase<LookupItem>
    {
        private LookupRequest _request;

        public LookupRequest Request
        {
            get { return _request; }
            set
            {
                _request = value;
                ListData = new LookupListData(value.Items);
            }
        }

        /// <summary>
        /// The controller of the list's layouts.
        /// </summary>
        public ISummaryDefController SummaryDefController { get; set; }

        public LookupListData ListData { get; private set; }

        protected override View CreateContentView(Activity activity)
        {
            Dialog.SetTitle(_request.Title);
            var list = new LinearLayout(activity) { Orientation = Orientation.Vertical };
            foreach (var item in ListData.Items)
            {
                var line = new Button(activity) { Text = item.Text };
                line.Click += (sender, e) =>
                {
                    ListData.SelectedItem = item;
                    Close(item);
                };
                list.AddView(line);
            }
            var cancel = new Button(activity) { Text = UmaStrings.Cancel };
            cancel.Click += (sender, e) => Cancel();
            list.AddView(cancel);
            return list;
        }
    }
}
