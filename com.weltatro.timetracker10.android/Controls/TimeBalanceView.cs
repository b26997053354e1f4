/*
 * Scrollable list of a day's time balance figures. Nothing is built at construction. Each
 * assignment to VM clears the view and rebuilds it: a ScrollView holds a vertical panel with a
 * DayHeader for the same VM. When HasTimeBalanceValues is true, one FloatDetailLine follows for
 * each entry of TimeBalanceValues. Line sizes follow the screen pixels read during each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TimeTracker.Core;
using Android.Content;
using Android.Widget;
using TimeTracker.Localisation;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;

namespace com.weltatro.timetracker10.android.Controls
{
    internal class TimeBalanceView : LinearLayout
    {
        Context _context;
        LinearLayout _contentPanel;
        FloatDetailLine detail;
        LinearLayout.LayoutParams _detailLineMargin;
        DayHeader _dayHeader;
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public int DetailLineHeight { get; set; }
        /// <summary>
        /// At 1920 px screen height each balance line is floor(1920×0.08)=153 px high, with 5 px
        /// margins above and below.
        /// </summary>
        public float DetailLineHeightFactor { get; set; } = 0.08f;
        private IEnumerable<FloatDetailLine> BalanceDetails => _contentPanel.GetSubViews().OfType<FloatDetailLine>();
        private TimeTracker.Core.DayVM _vm;

        public Android.Util.DisplayMetrics _metrics;


        ScrollView LayoutHelper;

        public TimeBalanceView(Context context) : base(context)
        {
            _context = context;
        }

        public TimeTracker.Core.DayVM VM
        {
            get { return _vm; }
            set
            {
                _vm = value;
                // VM must be non-null because BuildUi reads its members; assigning the same VM
                // again still rebuilds every view.
                Initialize();
            }
        }
        void Initialize()
        {
            SetupUI();           
        }

        void SetupUI()
        {
            // Clearing first keeps repeated VM assignments from stacking several scroll views.
            RemoveAllViews();

            _metrics = Resources.DisplayMetrics;
            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;

            LayoutHelper = new ScrollView(_context);
            LayoutHelper.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            AddView(LayoutHelper);

            DetailLineHeight = (int)Math.Floor(ScreenHeight * DetailLineHeightFactor);
            // One LayoutParams instance is shared by all balance lines, so each line gets the same
            // width, height and margins.
            _detailLineMargin = new LinearLayout.LayoutParams(ScreenWidth, DetailLineHeight);
            _detailLineMargin.SetMargins(0, 5, 0, 5);

            _contentPanel = new LinearLayout(_context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(ScreenWidth, LayoutParams.WrapContent),
            };
            LayoutHelper.AddView(_contentPanel);

            _dayHeader = new DayHeader(_context)
            {
                SubheaderText = TimeTracker.Localisation.Resources.BalanceViewSubtitle,
                VM = VM,
            };
            _contentPanel.AddView(_dayHeader);

            BuildUi();
        }

        void BuildUi()
        {
            if (VM.HasTimeBalanceValues)
            {
                foreach (var detailVm in VM.TimeBalanceValues)
                {
                    detail = new FloatDetailLine(_context)
                    {
                        TextLable = detailVm.BalanceDescription,
                        Value = (float)detailVm.BalanceValue.GetValueOrDefault(),
                        ShowValue = true,
                        TextSize = 15,
                        TextColor = Colors.WeltadorLightBlack.AsDroidColor(),
                        LayoutParameters = _detailLineMargin
                    };
                    detail.TextViewVerticalPaddingFactor = 0.30f;
                    detail.TextHeightFactor = 0.80f;
                    detail.BackgroundColor = Colors.LightGrayBackgroundColor.AsDroidColor();
                    _contentPanel.AddView(detail);
                }
            }
        }
    }
}
