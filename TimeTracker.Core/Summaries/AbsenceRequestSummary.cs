using System;
using TimeTracker.Data;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.UI.Summaries;
using Weltador.Uma.Utility;

namespace TimeTracker.Core.Summaries
{
    /// <summary>
    /// A row of the absence-request list: the absence type, the period and, in the wide layout,
    /// the reason of one request, with its status badge.
    /// </summary>
    public class AbsenceRequestSummary
    {
        public AbsenceRequestSummary(HolidayRequestRow holidayRequestTransaction)
        {
            HolidayRequestTransaction = holidayRequestTransaction;
        }

        public HolidayRequestRow HolidayRequestTransaction { get; private set; }

        [SummaryField(1)]
        public string AbsenceType
        {
            get { return HolidayRequestTransaction.AbsenceTypeName ?? HolidayRequestTransaction.AbsenceType; }
        }

        /// <summary>
        /// "from - to" in short dates, or the one date of a single-day request.
        /// </summary>
        [SummaryField(2)]
        public string Period
        {
            get
            {
                var from = HolidayRequestTransaction.DateFrom;
                var to = HolidayRequestTransaction.DateTo;
                return from == to ? string.Format("{0:d}", from) : string.Format("{0:d} - {1:d}", from, to);
            }
        }

        [SummaryField(3, "Wide")]
        public string Reason
        {
            get { return HolidayRequestTransaction.Reason; }
        }

        /// <summary>
        /// The request's status and its colour, or "SYNC_REQ" while a local change waits for the
        /// sync.
        /// </summary>
        public AbsenceStatusIndicator AbsenceStatus
        {
            get
            {
                if (DayVM.IsPending(HolidayRequestTransaction))
                {
                    return new AbsenceStatusIndicator("SYNC_REQ", Colors.WeltadorWarnOrange);
                }
                return new AbsenceStatusIndicator(HolidayRequestTransaction.Status.ToString(), GetColor(HolidayRequestTransaction.Status));
            }
        }

        private static UmaColor GetColor(AbsenceRequestStatus status)
        {
            switch (status)
            {
                case AbsenceRequestStatus.Submitted: return Colors.SubmittedColor;
                case AbsenceRequestStatus.Approved: return Colors.ApprovedColor;
                case AbsenceRequestStatus.Rejected: return Colors.RejectedColor;
                case AbsenceRequestStatus.Cancelled: return Colors.CancelledColor;
                default: return Colors.RegisteredColor;
            }
        }
    }
}
