/*
 * Table of absence limits whose columns, row count, headers and cells all come from the view
 * model. _vm and Headers must be set before LayoutSubviews, which calls GetRowContents for each
 * row; an empty DataSource makes the base constructor throw.
 */
using Android.Content;
using TimeTracker.Core.VMs;
using System.Collections.Generic;
using System.Linq;

namespace com.weltatro.timetracker10.android.Controls.TableLists
{
    internal class AbsenceLimitsTable : TableList
    {
        Context _context;
        AbsenceLimitsTableListVM _vm;

        public AbsenceLimitsTable(Context context, AbsenceLimitsTableListVM vm) : base(context, vm.Columns, vm.DataSource.Count())
        {
            _context = context;
            _vm = vm;

            Headers = _vm.Headers;
            LayoutSubviews();
        }

        protected override IEnumerable<TableListCellDefinition> GetRowContents(int index)
        {
            return _vm.GetRowContents(index);
        }
    }
}
