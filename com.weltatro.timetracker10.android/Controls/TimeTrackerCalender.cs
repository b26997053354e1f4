/*
 * Calendar subclass that builds its month controls as TimeTrackerCalendarMonth and keeps a
 * TimeTrackerCalendarVM tied to the assigned definition. Assigning CalendarDefinition replaces the
 * view model and copies DataHandler, EventAggregator and AppSettings as they are at that moment,
 * so those must be set first. Initialize then initializes that model. Refresh requests from the
 * model are marshalled to the UI thread.
 */
using System;
using Android.Content;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using Prism.Events;
using Weltador.Uma.Utility;
using TimeTracker.Core;
using TimeTracker.Core.Interfaces;

namespace com.weltatro.timetracker10.android.Controls
{
	public class TimeTrackerCalender : Weltador.Uma.Controls.Calendar.Android.Calendar
	{
        #region ***** Construction & Initialization *****
        public TimeTrackerCalender(Context context, int LayoutWidth, int LayoutHeight)
            : base(context, LayoutWidth, LayoutHeight)
        {
            this._context = context;
        }

        public IDataHandler DataHandler { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public ISettings AppSettings { get; set; }

        public void Initialize()
        {
            // Requires CalendarDefinition to have been assigned, since VM is only created in that
            // setter.
            VM.Initialize();
        }
        #endregion

        private Context _context;

        #region ***** Methods *****

        public override CalendarMonthControl CreateMonthControl(Context context,int width, int height)
		{
			return new TimeTrackerCalendarMonth(context,width,height) 
			{ 
				LayoutWidth = width,
				LayoutHeight = height,
			};
		}

        #region ***** Properties *****
        public new TimeTrackerCalendarDefinition CalendarDefinition
        {
            get { return (TimeTrackerCalendarDefinition)base.CalendarDefinition; }
            set
            {
                // Detaching the old model first keeps it from calling HandleRefresh after it is
                // replaced. A null value leaves VM null.
                if (VM != null)
                {
                    VM.OnRequestRefresh -= HandleRefresh;
                    VM = null;
                }

                if (value != null)
                {
                    VM = new TimeTrackerCalendarVM(value) 
                    {
                        DataHandler = DataHandler,
                        EventAggregator = EventAggregator,
                        AppSettings = AppSettings
                    };
                    VM.OnRequestRefresh += HandleRefresh;
                }
            }
        }

        /// <summary>
        /// The model may raise its request off the UI thread, so the refresh is posted to it. The
        /// context must be an Activity for the cast to succeed.
        /// </summary>
        private void HandleRefresh(object sender, EventArgs e)
        {
            ((Android.App.Activity)_context).RunOnUiThread(() => Refresh());
        }

        public new TimeTrackerCalendarVM VM
        {
			get { return (TimeTrackerCalendarVM)base.VM; } 
			// The setter is private, so only the CalendarDefinition setter swaps the model.
			private set { base.VM = value; }
        }
        #endregion


        #region ***** Event Handlers *****

        protected override void PerformInitialization()
        {
            base.PerformInitialization();
        }

        #endregion
        #endregion
    }
}
