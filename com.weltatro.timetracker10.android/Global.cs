/*
 * Static fields shared across the app for day, notes, wage-code, project and work-order hour,
 * clocking and absence-request parameters, plus two DayVM instances and a calendar view model.
 * Each field is null until some code assigns it.
 */
using TimeTracker.Core;
using TimeTracker.Core.Parameters;

namespace com.weltatro.timetracker10.android
{
    public static class Global
    {
        public static DayParameters DayParamsGlobal;
        public static NotesParameters NotesParamGlobal;
        public static WageCodeHoursParameters WageCodeHoursParamGlobal;
        public static DayVM VM;
        public static ProjectHoursParameters ProjectHoursParamGlobal;
        public static WorkOrderHoursParameters WorkOrderHoursParamGlobal;
        public static ClockingParameters ClockingParamGlobal;
        public static DayVM VMDaybalances;
        public static AbsenceRequestParameters AbsenceRequestParamGlobal;

        public static TimeTrackerCalendarVM AbsenceLimitGlobal;
        
    }
}
