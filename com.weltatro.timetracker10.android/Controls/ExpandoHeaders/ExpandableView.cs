/*
 * ListView subclass that only adds a settable Site property of type ISite to the base context
 * constructor.
 */
using Android.Content;
using Android.Widget;
 

namespace com.weltatro.timetracker10.android.Controls.ExpandoHeaders
{
    public class ExpandableView : ListView
    {
        public ExpandableView(Context context) : base(context)
        {
        }

        public System.ComponentModel.ISite Site { get; set; }
    }
}
