/*
 * Contract for a header that holds group and own ids, an expanded state, label text and a value
 * flag, and can be cleared.
 */
namespace com.weltatro.timetracker10.android.Controls.ExpandoHeaders
{
    interface IExpandoHeader
    {
        int GroupId { get; set; }
        int ID { get; set; }
        bool Expanded { get; set; }
        bool CanExpand { get; }
        string LabelText { get; set; }
        bool ShowValue { get; set; }

        void Clear();
    }
}
