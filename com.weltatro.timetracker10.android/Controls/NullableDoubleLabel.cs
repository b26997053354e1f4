/*
 * Value label for an optional double whose circle always shows two decimals, with null drawn as
 * 0.00.
 */
using Android.Content;

namespace com.weltatro.timetracker10.android.Controls
{
    public class NullableDoubleLabel : ValueLabel<double?>
    {
        public NullableDoubleLabel(Context context) : base(context)
        {
        }

        public override double? Value
        {
            set
            {
                base.Value = value;
                CircleText = value.GetValueOrDefault().ToString("0.00");
            }
        }
    }
}
