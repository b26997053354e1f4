/*
 * Expando header whose label is a FloatDetailLine, created by the GetHeader override during base
 * construction, before _context here is assigned. HideWhenZero casts Label, which holds because
 * GetHeader supplies one.
 */
namespace com.weltatro.timetracker10.android.Controls.ExpandoHeaders
{
    internal class FloatExpandoHeader : ExpandoHeader<float>
    {
        Android.Content.Context _context;

        public FloatExpandoHeader(Android.Content.Context context) : base(context)
        {
            _context = context;
        }

        protected override DetailLine<float> GetHeader(Android.Content.Context context)
        {
            return new FloatDetailLine(context);
        }

        public bool HideWhenZero
        {
            get { return ((FloatDetailLine)this.Label).HideWhenZero; }
            set
            {
                ((FloatDetailLine)this.Label).HideWhenZero = value;
            }
        }
    }
}
