/*
 * Contract for a detail row view. It covers size factors for the label, value and next button, its
 * text and colours, a command with a payload, the bound data row and view model, tap and value
 * flags, a sync state, and an UpdateStateDisplay call.
 */
using Android.Graphics;
using System.Windows.Input;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls
{
    public interface IDetailLine
    {
        SynchronizationState SyncState { get; set; }
        float TextSize { get; set; }
        float TextLableWidthFactor { get; set; }
        float ValueLableWidthFactor { get; set; }
        float MarginHorizontalFactor { get; set; }
        float NextbuttonWidthFactor { get; set; }
        float TextHeightFactor { get; set; }
        ICommand Command { get; set; }
        object DataRow { get; set; }
        string Next { get; set; }
        Color NextColor { get; set; }
        Color TextColor { get; set; }
        object Payload { get; set; }
        bool CanTap { get; set; }
        bool ShowValue { get; set; }
        string TextLable { get; set; }
        TimeTrackerCalendarVM VM { get; set; }

        void UpdateStateDisplay();
    }
}
