/*
 * Builds and refreshes an Android view showing the details of one day. It has a header, a row of
 * clocking buttons, collapsible sections for intervals, results, notes and job hours, a confirm
 * button and pie charts. SetupUI creates the whole view tree once, from the constructors.
 * Assigning VM subscribes to its OnRequestRefresh event and runs BuildUi, which refills every
 * section, the chart slices and the button states from the view model. Taps never change data
 * here: each is forwarded to one of the public Command properties set by the host, and is skipped
 * when that command is null. OpenHeaderIds and RestoreHeaders let a host save and reapply which
 * sections are expanded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using com.weltatro.timetracker10.android.Control;
using com.weltatro.timetracker10.android.Controls.ExpandoHeaders;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.UI;
using Weltador.Uma.Controls.Calendar.Android.Common;
using TimeTracker.Core;
using TimeTracker.Core.Data;
using TimeTracker.Localisation;
using TimeTracker.Data;
using TimeTracker.Core.Parameters;

namespace com.weltatro.timetracker10.android.Controls.Calender
{
    class TimeTrackerDayDetails : LinearLayout
    {
        /// <summary>
        /// BuildUi takes this lock for its whole rebuild, so two rebuilds started on different
        /// threads cannot interleave their changes to the sections and buttons.
        /// </summary>
        private object _lockObject = new object();
        private Context _context;
        private LinearLayout _contentPanel;
        /// <summary>
        /// Wraps _contentPanel so that the day's content scrolls when it is taller than the view.
        /// </summary>
        private ScrollView LayoutHelper;
        private LinearLayout.LayoutParams marginTopButtonPanel;
        private float layoutWidth;
        private float layoutHeight;
        /// <summary>
        /// Both values are recomputed on every measure pass from the padded size. _controllerWidth
        /// becomes the width of each collapsible section.
        /// </summary>
        private int _controllerHeight = 0;
        private int _controllerWidth = 0;
        private float ControllerHeightFactor = 0.23f;   //Percentange of the screen height that used to set the height of the playercontroller panel.
        private ActionButtonPanel _topButtonPanel;
        private ActionButtonPanel _bottomButtonPanel;
        private DayHeader _dayHeader;
        private PieChart _reportedHoursChart;
        private PieChart _jobHoursChart;

        private FloatExpandoHeader _intervalDetails;
        private ExpandoHeader<string> _resultsDetails;
        private ExpandoHeader<string> _notesDetails;
        private FloatExpandoHeader _jobHours;

        private ActionButton _inButton;
        private ActionButton _outButton;
        private ActionButton _absenceButton;
        private ActionButton _lunchButton;
        private ActionButton _resultsButton;
        private ActionButton _confirmButton;
        public DisplayMetrics _metrics;
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }


        public Command ClockingCommand { get; set; }
        public Command WageCodeHoursCommand { get; set; }
        public Command NotesCommand { get; set; }
        public Command ConfirmCommand { get; set; }
        public Command ProjectHoursCommand { get; set; }
        public Command WorkOrderHoursCommand { get; set; }

        /// <summary>
        /// Reads the views that GetSubViews returns for the content panel and keeps those
        /// implementing IExpandoHeader. The query runs again on each access, so _jobHours appears
        /// only when SetupUI added it to the panel.
        /// </summary>
        private IEnumerable<IExpandoHeader> ItemHeaders { get { return this._contentPanel.GetSubViews().OfType<IExpandoHeader>(); } }

        private DayDetailVM _vm;
        public DayDetailVM VM
        {
            get
            {
                return this._vm;
            }
            set
            {
                // Unhooking the old view model first means it no longer triggers rebuilds of this
                // view. Assigning the same instance again leaves exactly one handler attached and
                // rebuilds. Assigning null only detaches and leaves the current display as it is.
                if (VM != null)
                {
                    VM.OnRequestRefresh -= HandleRefresh;
                }

                _vm = value;

                if (VM != null)
                {
                    VM.OnRequestRefresh += HandleRefresh;
                    BuildUi();
                }
            }
        }

        ////Constructor calls
        public TimeTrackerDayDetails(Context context) : base(context)
        {
            this._context = Context;
            Initialize();
        }
        public TimeTrackerDayDetails(Context context, DayDetailVM vm) : base(context)
        {
            this._context = Context;
            // The view model is stored without subscribing to OnRequestRefresh and without calling
            // BuildUi. The sections stay empty until VM is assigned or Refresh is called.
            this._vm = vm;
            Initialize();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Available size is the measured size minus padding. For example, a 1080 px width spec
            // with 16 px padding on each side gives 1048.
            this.layoutWidth = MeasureSpec.GetSize(widthMeasureSpec) - this.PaddingLeft - this.PaddingRight;
            this.layoutHeight = MeasureSpec.GetSize(heightMeasureSpec) - this.PaddingBottom - this.PaddingTop;
            // Example: a layoutHeight of 1000 times the 0.23 factor gives a _controllerHeight of
            // 230.
            this._controllerHeight = (int)Math.Floor(this.layoutHeight * this.ControllerHeightFactor);
            this._controllerWidth = (int)Math.Floor(this.layoutWidth);


            // Each section gets the full inner width and wraps its height. These parameters are
            // assigned before the base measure so that the base measure works with them.
            this._intervalDetails.LayoutParameters = new LinearLayout.LayoutParams(this._controllerWidth, LayoutParams.WrapContent);
            this._resultsDetails.LayoutParameters = new LinearLayout.LayoutParams(this._controllerWidth, LayoutParams.WrapContent);
            this._notesDetails.LayoutParameters = new LinearLayout.LayoutParams(this._controllerWidth, LayoutParams.WrapContent);
            this._jobHours.LayoutParameters = new LinearLayout.LayoutParams(this._controllerWidth, LayoutParams.WrapContent);
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
        //Methods and event handlers 

        // Initiyalise method used to call methods SetUpUI
        private void Initialize()
        {
            // SetupUI creates _contentPanel, so this check keeps the view tree from being built a
            // second time.
            if (this._contentPanel == null)
            {
                SetupUI();
            }
        }

        #region Build the UI
        /// <summary>
        /// Requires VM and VM.DayVm to be non-null. The order is: content first, then
        /// UpdateStateDisplay on the filled sections, then button states, which read the same view
        /// model.
        /// </summary>
        private void BuildUi()
        {
            lock (this._lockObject)
            {
                _dayHeader.VM = VM.DayVm;
                _dayHeader.SubheaderText = VM.ProjectHoursDescription;
                // Invisible hides the intervals section but, unlike Gone, keeps its space in the
                // layout.
                _intervalDetails.Visibility = VM.ShowIntervals ? ViewStates.Visible : ViewStates.Invisible;

                AddIntervals();
                AddResults();
                AddNotes();
                AddHours();

                // The wrapper supplies the wage-hour and job-hour percentages used for the two
                // charts.
                var PieDayVm = new CalendarDayVM(VM.DayVm);
                _reportedHoursChart.Slices = new[]
                {
                    new PieChart.Slice
                    {
                        // Negative percentages are clamped to 0, and the second slice takes the
                        // rest of 100. For example, 62.5 gives slices of 62.5 and 37.5, and -10
                        // gives 0 and 100.
                        Value = (float)Math.Max(PieDayVm.PCWageHoursPercentage, 0.0f),
                        Color = Weltador.Uma.Controls.CalendarControl.Colors.IndicatorGreen.AsDroidColor(),
                        Exploded = true,
                        Description = "Reported"
                    },
                    new PieChart.Slice
                    {
                        Value = (float)(100 - Math.Max(PieDayVm.PCWageHoursPercentage, 0.0f)),
                        Color = Weltador.Uma.Controls.CalendarControl.Colors.IndicatorRed.AsDroidColor(),
                        Description = "To Report"
                    },
                };

                // Built even when the job chart is not in the layout. Same clamping and remainder
                // as the wage chart: 40 gives 40 and 60.
                _jobHoursChart.Slices = new[]
                {
                    new PieChart.Slice
                    {
                        Value = (float)Math.Max(PieDayVm.PCJobHoursPercentage, 0.0f),
                        Color = Weltador.Uma.Controls.CalendarControl.Colors.IndicatorGreen.AsDroidColor(),
                        Exploded = true,
                        Description = "Job hours"
                    },
                    new PieChart.Slice
                    {
                        Value = (float)(100 - Math.Max(PieDayVm.PCJobHoursPercentage, 0.0f)),
                        Color = Weltador.Uma.Controls.CalendarControl.Colors.IndicatorRed.AsDroidColor(),
                        Description = "Remaining"
                    },
                };

                UpdateStateDisplay();

                // True only when schedule info exists and its flag is exactly the string "TRUE".
                // The comparison is ordinal and case-sensitive, so "True" gives false.
                this._resultsDetails.SyncRequired = VM.DayVm.EmpDailyScheduleInfo != null && VM.DayVm.EmpDailyScheduleInfo.SyncRequiredRes == "TRUE";
                
                SetButtons();
            }
        }
        #endregion

        #region Set up UI and its design with all buttons
        /// <summary>
        /// Tree: ScrollView holds a white vertical panel as wide as the screen. That panel holds
        /// the day header, the top buttons, the sections, the confirm panel and the charts, in that
        /// order. headerId gives the sections IDs 0 to 3 in creation order, and RestoreHeaders
        /// relies on these IDs.
        /// </summary>
        private void SetupUI()
        {
            int headerId = 0;
            _metrics = this.Resources.DisplayMetrics;
            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;

            LayoutHelper = new ScrollView(this._context);
            LayoutHelper.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            this.AddView(LayoutHelper);

            this._contentPanel = new LinearLayout(this._context)
            {
                Orientation = Android.Widget.Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent)
            };
            this._contentPanel.SetBackgroundColor(Android.Graphics.Color.White);
            LayoutHelper.AddView(_contentPanel);

            _dayHeader = new DayHeader(this._context);
            _contentPanel.AddView(_dayHeader);

            // SetMargins takes pixels, so the top panel sits 4 px below the header and 8 px above
            // the next view.
            marginTopButtonPanel = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent);
            marginTopButtonPanel.SetMargins(0, 4, 0, 8);

            _topButtonPanel = new ActionButtonPanel(this._context)
            {
                Orientation = Android.Widget.Orientation.Horizontal,
                ButtonHeightFactor = 0.04f,
                ButtonWidthFactor = 0.15f
            };
            _topButtonPanel.SetGravity(GravityFlags.Center);
            _contentPanel.AddView(_topButtonPanel, marginTopButtonPanel);

            // The five buttons are added inside the scope returned by SuspendLayout, and that
            // scope ends when the using block disposes it.
            using (_topButtonPanel.SuspendLayout())
            {
                _inButton = _topButtonPanel.AddButton(TimeTracker.Localisation.Resources.ButtonTitleIn);
                _outButton = _topButtonPanel.AddButton(TimeTracker.Localisation.Resources.ButtonTitleOut);
                _absenceButton = _topButtonPanel.AddButton(TimeTracker.Localisation.Resources.ButtonTitleAbsence);
                _lunchButton = _topButtonPanel.AddButton(TimeTracker.Localisation.Resources.ButtonTitleLunch);
                _resultsButton = _topButtonPanel.AddButton(TimeTracker.Localisation.Resources.ButtonTitleResults);
            }

            // Each clocking button maps to one ClockingType, while the results button goes through
            // HandleResultsRequest.
            _inButton.Click += (s, e) => { HandleClockingRequest(ClockingParameters.ClockingType.ClockIn); };
            _outButton.Click += (s, e) => { HandleClockingRequest(ClockingParameters.ClockingType.ClockOut); };
            _lunchButton.Click += (s, e) => { HandleClockingRequest(ClockingParameters.ClockingType.ClockLunch); };
            _absenceButton.Click += (s, e) => { HandleClockingRequest(ClockingParameters.ClockingType.Absence); };
            _resultsButton.Click += (s, e) => { HandleResultsRequest(); };

            _intervalDetails = new FloatExpandoHeader(this._context)
            {
                LabelText = TimeTracker.Localisation.Resources.DayStatusHeaderIntervals,
                GroupId = 1,
                ID = headerId++,
                Orientation = Android.Widget.Orientation.Vertical,
            };
            _contentPanel.AddView(_intervalDetails);

            _resultsDetails = new ExpandoHeader<string>(this._context)
            {
                LabelText = TimeTracker.Localisation.Resources.DayStatusHeaderResults,
                GroupId = 1,
                ID = headerId++,
                Orientation = Android.Widget.Orientation.Vertical,
            };
            _contentPanel.AddView(_resultsDetails);

            _notesDetails = new ExpandoHeader<string>(this._context)
            {
                LabelText = TimeTracker.Localisation.Resources.DayStatusHeaderNotes,
                GroupId = 1,
                IsAlwaysExpandable = true,
                ID = headerId++,
                Orientation = Android.Widget.Orientation.Vertical,
            };
            _contentPanel.AddView(_notesDetails);

            _jobHours = new FloatExpandoHeader(this._context)
            {
                LabelText = TimeTracker.Localisation.Resources.JobHours,
                GroupId = 1,
                ID = headerId++,
                ShowValue = true,
                Orientation = Android.Widget.Orientation.Vertical,
            };

            // The job-hours section is created and filled in every case, but it only appears when
            // project or work-order reporting is on. It is also only part of ItemHeaders in that
            // case.
            if (AppParameterExtensions.IsProjectReportingEnabled || AppParameterExtensions.IsWorkOrderReportingEnabled)
            {
                _contentPanel.AddView(_jobHours);
            }

            _bottomButtonPanel = new ActionButtonPanel(this._context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Orientation = Android.Widget.Orientation.Vertical,
                ButtonWidthFactor = 0.56f,
                ButtonHeightFactor = 0.063f,
            };

            _bottomButtonPanel.SetGravity(GravityFlags.Center);

            // Padding scales with screen width. On a 1080 px wide screen this is 237 px on each
            // side and 60 px above and below.
            _bottomButtonPanel.SetPadding((int)(this.ScreenWidth * 0.22), (int)(this.ScreenWidth * 0.056), (int)(this.ScreenWidth * 0.22), (int)(this.ScreenWidth * 0.056));

            _contentPanel.AddView(_bottomButtonPanel);

            // Created without a title. SetButtons later sets its caption, visibility and enabled
            // state from the view model.
            _confirmButton = _bottomButtonPanel.AddButton();
            _confirmButton.TextSize = 15;
            _confirmButton.Gravity = GravityFlags.Center;
            _confirmButton.Click += (s, e) =>
            {
                if (this.ConfirmCommand != null)
                {
                    this.ConfirmCommand.Execute();
                }
            };


            _reportedHoursChart = new PieChart(_context) { Caption = "Wage Hours" };
            _jobHoursChart = new PieChart(_context) { Caption = "Job Hours" };

            // Both charts are shown only under the same reporting condition as the job-hours
            // section. Otherwise only the wage-hours chart is shown.
            if (AppParameterExtensions.IsProjectReportingEnabled || AppParameterExtensions.IsWorkOrderReportingEnabled)
            {
                _contentPanel.AddView(new ChartPanel(_context, new[]
                    {
                        _reportedHoursChart,
                        _jobHoursChart
                    }));
            }
            else
            {
                _contentPanel.AddView(new ChartPanel(_context, new[]
                    {
                        _reportedHoursChart,
                    }));
            }

            // Intervals start expanded. RestoreHeaders may expand further sections later.
            this._intervalDetails.Expanded = true;
        }
        #endregion
        private void _inButton_Click(object sender, EventArgs e)
        {
            HandleClockingRequest(ClockingParameters.ClockingType.ClockIn);
        }

        // Method enable and disable clockin and clockout buttons.
        private void SetButtons()
        {
            // Edit rights come from the parent view model, checked separately for clocking rows
            // and for result rows.
            var canEditClocking = VM.DayVm.Parent.CanEditRecordType(typeof(TimePersDiaryClockingRow));
            var canEditResults = VM.DayVm.Parent.CanEditRecordType(typeof(TimePersDiaryResultRow));

            using (_topButtonPanel.SuspendLayout())
            {
                // Days based on manual results hide all four clocking buttons, but keep the
                // results button.
                _topButtonPanel.SetHiddenState(_inButton, VM.DayVm.IsManualResultsBased);
                _topButtonPanel.SetHiddenState(_outButton, VM.DayVm.IsManualResultsBased);
                _topButtonPanel.SetHiddenState(_absenceButton, VM.DayVm.IsManualResultsBased);
                _topButtonPanel.SetHiddenState(_lunchButton, VM.DayVm.IsManualResultsBased);

                // Every edit button also needs EnableDayEditOptions. Out additionally needs a
                // closable interval, lunch needs CanAddLunchInterval, and absence needs schedule
                // data.
                _topButtonPanel.SetEnabledState(_inButton, canEditClocking && VM.DayVm.Day.EnableDayEditOptions);
                _topButtonPanel.SetEnabledState(_outButton, VM.DayVm.CanCloseClockingInterval && canEditClocking && VM.DayVm.Day.EnableDayEditOptions);
                _topButtonPanel.SetEnabledState(_lunchButton, VM.DayVm.CanAddLunchInterval && canEditClocking && VM.DayVm.Day.EnableDayEditOptions);
                _topButtonPanel.SetEnabledState(_absenceButton, VM.DayVm.HasScheduleData && canEditClocking && VM.DayVm.Day.EnableDayEditOptions);
                _topButtonPanel.SetEnabledState(_resultsButton, canEditResults && VM.DayVm.Day.EnableDayEditOptions);

                _topButtonPanel.SetTitle(_resultsButton, VM.ResultsButtonCaption);
            }

            using (_bottomButtonPanel.SuspendLayout())
            {
                ConfirmButtonChange();
            }
        }

        /// <summary>
        /// Public so that the confirm button and the day subheader can be refreshed without a full
        /// rebuild. The button is hidden unless confirmation options are enabled, and disabled
        /// while the parent's sync state is Error.
        /// </summary>
        public void ConfirmButtonChange()
        {
            _bottomButtonPanel.SetHiddenState(_confirmButton, !VM.DayVm.Day.EnableConfirmationOptions);
            _bottomButtonPanel.SetTitle(_confirmButton, VM.ConfirmButtonCaption);
            _bottomButtonPanel.SetEnabledState(_confirmButton, VM.DayVm.Parent.SyncState != SynchronizationState.Error);

            _dayHeader.SubheaderText = VM.ProjectHoursDescription;
        }

        /// <summary>
        /// Each Add method calls this first, so a rebuild replaces a section's lines instead of
        /// appending to them. The caller then decides whether the section shows a value.
        /// </summary>
        private void InitializeHeader(IExpandoHeader header)
        {
            header.Clear();
            header.ShowValue = false;
        }

        /// <summary>
        /// Adds one tappable line per clocking row, with the row as payload. A tap passes the line
        /// to EditClockingRow, which reads the row back from Payload.
        /// </summary>
        private void AddIntervals()
        {
            using (_intervalDetails.SuspendLayout())
            {
                InitializeHeader(_intervalDetails);

                if (VM.DayVm.HasClockingRows)
                {
                    foreach (TimePersDiaryClockingRow clockingRow in VM.DayVm.TimePersDiaryClockingRows)
                    {
                        _intervalDetails.Add(new FloatDetailLine(_context)
                        {
                            VM = VM.DayVm.Parent,
                            DataRow = clockingRow,
                            TextLable = VM.GetTimePersDiaryClockingRowSummary(clockingRow),
                            TextSize = 15f,
                            Payload = clockingRow,
                            ShowValue = false,
                            Command = Command.FromMethod<FloatDetailLine>(EditClockingRow),
                            CanTap = true,
                            Next = ">",
                            BackgroundColor = Android.Graphics.Color.White,
                            ValueLableWidthFactor = 0,
                            TextLableWidthFactor = .86f
                        });
                    }
                }
            }
        }

        private void AddResults()
        {
            using (_resultsDetails.SuspendLayout())
            {
                InitializeHeader(_resultsDetails);

                // An ellipsis in the header value signals that results exist. With no
                // transactions, the value is empty and hidden.
                _resultsDetails.LabelValue = VM.DayVm.HasDiaryTransactions ? "…" : string.Empty;
                _resultsDetails.ShowValue = VM.DayVm.HasDiaryTransactions;

                if (VM.DayVm.HasDiaryTransactions)
                {
                    foreach (TimePersDiaryResultRow resultRow in VM.DayVm.TimePersDiariesTransactionResults)
                    {
                        // Each result line shows the wage name and its hours. A tap hands the line
                        // to the EditDetail overload that casts Payload back to the result row.
                        _resultsDetails.Add(new FloatDetailLine(_context)
                        {
                            VM = VM.DayVm.Parent,
                            DataRow = resultRow,
                            TextLable = resultRow.WageName,
                            Value = (float)resultRow.WageHours.Value,
                            TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorLightBlack.AsDroidColor(),
                            TextSize = 15f,
                            Payload = resultRow,
                            Command = Command.FromMethod<FloatDetailLine>(EditDetail),
                            ShowValue = true,
                            Next = ">",
                            BackgroundColor = Android.Graphics.Color.White
                        });
                    }
                }
            }
        }

        private void AddNotes()
        {
            using (_notesDetails.SuspendLayout())
            {
                InitializeHeader(_notesDetails);

                // The notes section always shows its value, "…" when a note exists and empty
                // otherwise.
                _notesDetails.Value = VM.DayVm.HasNote ? "…" : string.Empty;
                _notesDetails.ShowValue = true;

                // Newlines become spaces so the note reads as a single line, for example "a\nb"
                // becomes "a b". A missing note or null text gives an empty string.
                string detailString = VM.DayVm.HasNote && VM.DayVm.TimeRegNotesRow.NoteText != null ? VM.DayVm.TimeRegNotesRow.NoteText.Replace("\n", " ") : string.Empty;

                // Exactly one notes line is always added, even with no note, so there is always a
                // line to tap. EditNotes receives the notes row through Payload.
                _notesDetails.Add(new FloatDetailLine(_context)
                {
                    VM = VM.DayVm.Parent,
                    DataRow = VM.DayVm.TimeRegNotesRow,
                    TextLable = detailString,
                    Payload = VM.DayVm.TimeRegNotesRow,
                    TextSize = 15f,
                    ShowValue = false,
                    Command = Command.FromMethod<FloatDetailLine>(EditNotes),
                    Next = ">"
                });
            }
        }

        private void AddHours()
        {
            using (_jobHours.SuspendLayout())
            {
                InitializeHeader(_jobHours);

                var ProjectsHours = new ProjectHoursDaySummary(VM.DayVm);
                var WorkOrderHours = new WorkOrderHoursDaySummary(VM.DayVm);

                // The header total adds project and work-order hours regardless of which reporting
                // kinds are enabled. For example, 3.5 and 2 give 5.5.
                _jobHours.LabelValue = ProjectsHours.DayTotal + WorkOrderHours.DayTotal;
                _jobHours.ShowValue = true;

                if (AppParameterExtensions.IsProjectReportingEnabled)
                {
                    // These lines use parameterless commands, so a tap opens the project or
                    // work-order hours without passing any row.
                    _jobHours.Add(new FloatDetailLine(_context)
                    {
                        TextLable = TimeTracker.Localisation.Resources.ProjectTime,
                        VM = VM.DayVm.Parent,
                        DataRow = ProjectsHours,
                        Value = ProjectsHours.DayTotal,
                        TextSize = 15f,
                        ShowValue = true,
                        Command = Command.FromMethod(RequestProjectHours),
                        Next = ">",
                        TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorLightBlack.AsDroidColor(),
                        BackgroundColor = Android.Graphics.Color.White,
                    });
                }
                if (AppParameterExtensions.IsWorkOrderReportingEnabled)
                {
                    _jobHours.Add(new FloatDetailLine(_context)
                    {
                        TextLable = TimeTracker.Localisation.Resources.WorkOrderTime,
                        VM = VM.DayVm.Parent,
                        DataRow = WorkOrderHours,
                        Value = WorkOrderHours.DayTotal,
                        TextSize = 15f,
                        ShowValue = true,
                        Command = Command.FromMethod(RequestWorkOrderHours),
                        Next = ">",
                        TextColor = Weltador.Uma.Controls.CalendarControl.Colors.WeltadorLightBlack.AsDroidColor(),
                        BackgroundColor = Android.Graphics.Color.White,
                    });
                }
            }
        }

        /// <summary>
        /// Each section refreshes its display after its lines were replaced, and then all four are
        /// made tappable again.
        /// </summary>
        private void UpdateStateDisplay()
        {
            _intervalDetails.UpdateStateDisplay();
            _resultsDetails.UpdateStateDisplay();
            _notesDetails.UpdateStateDisplay();
            _jobHours.UpdateStateDisplay();

            this._intervalDetails.CanTap = true;
            this._resultsDetails.CanTap = true;
            this._notesDetails.CanTap = true;
            this._jobHours.CanTap = true;
        }

        /// <summary>
        /// Expands the results section first, then requests wage-code editing with no specific row.
        /// </summary>
        private void HandleResultsRequest()
        {
            this._resultsDetails.Expanded = true;

            EditDetail();
        }

        private void EditDetail()
        {
            if (this.WageCodeHoursCommand != null)
            {
                this.WageCodeHoursCommand.Execute();
            }
        }

        /// <summary>
        /// Only result lines are bound to this overload, so Payload holds a TimePersDiaryResultRow.
        /// </summary>
        private void EditDetail(FloatDetailLine detail)
        {
            if (this.WageCodeHoursCommand != null)
            {
                this.WageCodeHoursCommand.Execute((TimePersDiaryResultRow)detail.Payload);
            }
        }

        private void EditNotes(FloatDetailLine detail)
        {
            if (this.NotesCommand != null)
            {
                this.NotesCommand.Execute((TimeRegNotesRow)detail.Payload);
            }
        }

        private void HandleConfirmButton()
        {
            if (this.ConfirmCommand != null)
            {
                this.ConfirmCommand.Execute();
            }
        }

        /// <summary>
        /// Tapping an existing interval edits that row, using the EditClockingIntervals type.
        /// </summary>
        private void EditClockingRow(FloatDetailLine detailLine)
        {
            HandleClockingRequest(ClockingParameters.ClockingType.EditClockingIntervals, (TimePersDiaryClockingRow)detailLine.Payload);
        }

        /// <summary>
        /// New clockings from the top buttons carry no row.
        /// </summary>
        private void HandleClockingRequest(ClockingParameters.ClockingType type)
        {
            HandleClockingRequest(type, null);
        }


        /// <summary>
        /// Expands the intervals section and records the request in Global.ClockingParamGlobal. The
        /// global is set even when no ClockingCommand is attached. The command receives its own
        /// ClockingParameters instance with the same type, row and day view model.
        /// </summary>
        private void HandleClockingRequest(ClockingParameters.ClockingType type, TimePersDiaryClockingRow clockingRow)
        {
            _intervalDetails.Expanded = true;
            Global.ClockingParamGlobal = new ClockingParameters(this.VM.DayVm)
            {
                Type = type,
                ClockingRow = clockingRow
            };

            if (this.ClockingCommand != null)
            {
                this.ClockingCommand.Execute(new ClockingParameters(this.VM.DayVm)
                {
                    Type = type,
                    ClockingRow = clockingRow
                });
            }
        }

        private void RequestProjectHours()
        {
            if (this.ProjectHoursCommand != null)
            {
                this.ProjectHoursCommand.Execute();
            }
        }

        private void RequestWorkOrderHours()
        {
            if (this.WorkOrderHoursCommand != null)
            {
                this.WorkOrderHoursCommand.Execute();
            }
        }

        /// <summary>
        /// Raised by the view model through OnRequestRefresh. Every refresh rebuilds all sections
        /// and buttons.
        /// </summary>
        private void HandleRefresh(object sender, EventArgs args)
        {
            Refresh();
        }

        public void Refresh()
        {
            BuildUi();
        }

        public IEnumerable<int> OpenHeaderIds
        {
            // The query runs when it is enumerated, so it reports expansion state at that moment,
            // not when the property was read.
            get { return ItemHeaders.Where(i => i.Expanded).Select(i => i.ID); }
        }

        /// <summary>
        /// Expands each listed section whose ID matches. Unknown IDs are ignored, and
        /// SingleOrDefault relies on the IDs 0 to 3 being unique. Afterwards, if any section can
        /// expand, the one with the lowest ID (intervals, ID 0) is also expanded. For example,
        /// passing {2} leaves notes and intervals open.
        /// </summary>
        public void RestoreHeaders(IEnumerable<int> ids)
        {
            foreach (var id in ids)
            {
                var header = ItemHeaders.SingleOrDefault(i => i.ID == id);
                if (header != null)
                {
                    header.Expanded = true;
                }
            }

            if (ItemHeaders.HasAny(i => i.CanExpand))
            {
                ItemHeaders.OrderBy(i => i.ID).First().Expanded = true;
            }
        }

        /// <summary>
        /// Lays the given charts out in a centred horizontal row.
        /// </summary>
        class ChartPanel : LinearLayout
        {
            private IEnumerable<PieChart> _charts;

            public ChartPanel(Context context, IEnumerable<PieChart> charts) : base(context)
            {
                _charts = charts;
                Initialize();
            }

            private void Initialize()
            {
                // Every chart is 300 by 600 pixels with 10 px margins, and all charts share this
                // one parameters instance.
                var chartLayoutParameters = new LinearLayout.LayoutParams(300, 600);
                chartLayoutParameters.SetMargins(10, 10, 10, 10);

                var viewLayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                viewLayoutParameters.SetMargins(10, 10, 10, 10);

                LayoutParameters = viewLayoutParameters;

                Orientation = Orientation.Horizontal;
                SetGravity(GravityFlags.Center);

                foreach (var chart in _charts)
                {
                    chart.LayoutParameters = chartLayoutParameters;
                    this.AddView(chart);
                }
            }
        }



    }
}
