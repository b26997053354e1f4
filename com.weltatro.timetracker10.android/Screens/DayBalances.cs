/*
 * Shows the time balances of one day and lets the user step to neighbouring days with swipe
 * gestures. OnCreate takes the VM from a shared static slot and builds the view. InitSwipe wraps
 * the main layout in an invisible gesture overlay. A recognised swipe asks the VM's parent for the
 * next or previous day. A transition on the layout then writes that day into the VM and refreshes
 * the balance view. OnDestroy releases the overlay and gesture library.
 */
using System.Linq;
using Android.App;
using Android.Gestures;
using Android.OS;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Services;
using TimeTracker.Core;
using TimeTracker.Localisation;
using com.weltatro.timetracker10.android.Controls;
using com.weltatro.timetracker10.android.Services;
using Microsoft.Practices.Unity;

namespace com.weltatro.timetracker10.android.Screens
{
    [Activity(Label = "DayBalances")]
    public class DayBalances : UmaActivity
    {
        private LinearLayout _mainLayout;
        private TimeBalanceView _balanceView;
        private GestureOverlayView _gestureOverlayView;
        private GestureLibrary _gestureLib;
        private ViewGroup _containerView;
        private INavigationService _navigationService;

        /// <summary>
        /// The VM is handed over through a static slot and cleared right after it is taken, so a
        /// later launch cannot pick up a stale VM; a screen the system re-creates finds no VM and
        /// closes. BuildUp must run before Initialize so the injected navigation service is set.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = TimeTracker.Localisation.Resources.DayBalances;
            SetContentView(Resource.Layout.day_balances);
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.mainLayout);
            Resolver.BuildUp(this);
            VM = Global.VMDaybalances;
            Global.VMDaybalances = null;
            if (VM == null)
            {
                Finish();
                return;
            }
            Initialize();
            this.InitSwipe();
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the gesture patterns from a raw resource and puts an overlay around the whole
        /// layout, so gestures anywhere on the screen are caught.
        /// </summary>
        public void InitSwipe()
        {
            _gestureLib = GestureLibraries.FromRawResource(this, Resource.Raw.gestures);
            if (!_gestureLib.Load())
            {
                Finish();
            }
            _gestureOverlayView = new GestureOverlayView(this);
            // The overlay only recognises the stroke and draws nothing on screen.
            _gestureOverlayView.GestureVisible = false;
            _gestureOverlayView.GesturePerformed += GestureOverlayViewOnGesturePerformed;
            _gestureOverlayView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // The layout must leave its current parent before the overlay can take it, because
            // Android does not let a view have two parents. The overlay then takes the layout's
            // place in that parent.
            _containerView = (ViewGroup)_mainLayout.Parent;
            _containerView.RemoveView(_mainLayout);
            _gestureOverlayView.AddView(_mainLayout);
            _containerView.AddView(_gestureOverlayView);
        }

        /// <summary>
        /// Holds the VM taken in OnCreate; SwipeToDay changes its Day in place instead of replacing
        /// it.
        /// </summary>
        private DayVM VM
        {
            get;
            set;
        }

        /// <summary>
        /// Called through Resolver.BuildUp in OnCreate to hand over the navigation service.
        /// </summary>
        [InjectionMethod]
        public void Initialize(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose (disposing);
            VM = null;
        }

        /// <summary>
        /// The first call creates the balance view to fill the layout. Later calls, after a swipe,
        /// only give the existing view the updated VM, so no second view is added.
        /// </summary>
        private void Initialize()
        {
            if (_balanceView != null)
            {
                _balanceView.VM = VM;
            }
            else
            {
                _balanceView              = new TimeBalanceView(this) {VM = VM, Orientation = Android.Widget.Orientation.Vertical, LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent)};
                _mainLayout.AddView(_balanceView);
            }
        }

        private void GestureOverlayViewOnGesturePerformed(object sender, GestureOverlayView.GesturePerformedEventArgs e)
        {
            var predictions = _gestureLib.Recognize(e.Gesture);
            // Sorts by score, keeps only scores above 1.0 and takes the best. For example,
            // swipe_left at 3.2 and swipe_right at 0.8 gives swipe_left. If every score is 1.0 or
            // lower, the gesture is ignored.
            var firstPrediction = predictions.OrderByDescending(p => p.Score).Where(p => p.Score > 1.0).FirstOrDefault();
            if (firstPrediction == null)
            {
                return;
            }

            // A right swipe goes to the previous day (Left) and a left swipe to the next day
            // (Right). Other gesture names do nothing.
            switch (firstPrediction.Name)
            {
                case "swipe_right":
                    SwipeToDay(SwipeDirection.Left);
                    break;
                case "swipe_left":
                    SwipeToDay(SwipeDirection.Right);
                    break;
            }
        }

        private void SwipeToDay(SwipeDirection direction)
        {
            // Right asks for the next day and Left for the previous one; a null result leaves the
            // screen as it is.
            var day = direction == SwipeDirection.Right ? VM.Parent.GetNextDay(VM.Day) : VM.Parent.GetPreviousDay(VM.Day);
            
            if (day != null)                
            {
                // The day change and refresh are passed as the action the transition runs, not
                // done before it starts.
                _mainLayout.ActionBehindSwipeTransition(direction, 200,
                    () =>
                    {
                        VM.Day = (TimeTrackerDay) day;
                        Initialize();
                    });
            }
        }

        protected override void OnDestroy()
        {
            // The handler is detached before the overlay and gesture library are disposed, and
            // this happens before base.OnDestroy. A screen closed for want of a VM has no overlay.
            if ( _gestureOverlayView != null )
            {
                _gestureOverlayView.GesturePerformed -= GestureOverlayViewOnGesturePerformed;
                _gestureOverlayView.Dispose();
            }
            if (_gestureLib != null)
            {
                _gestureLib.Dispose();
            }

            base.OnDestroy();
        }
    }
}
