/*
 * Collapsible header row: a gray strip holds a DetailLine label and a » toggle button, and detail
 * lines are stacked below the strip only while the header is expanded. Changing Expanded sets a
 * target rotation for the button and runs LayoutChildren, which animates the button and adds or
 * removes the child lines. With SingleOpenGroup set, expanding also collapses expanded sibling
 * headers in the same parent that share the GroupId. Sizes are screen pixels times the factor
 * properties. SuspendLayout hands out a token from an ActivityLock; while the token is held,
 * LayoutChildren returns early.
 */
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.Controls.Calendar.Android;
using Weltador.Uma.Controls.CalendarControl;
using System;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Controls.ExpandoHeaders
{
    public class ExpandoHeader<T> : Android.Widget.LinearLayout, IExpandoHeader
    {
        Android.Content.Context _context;
        Android.Widget.LinearLayout.LayoutParams marginExpandablePanel;
        protected Android.Widget.LinearLayout Header;
        protected Android.Widget.LinearLayout Children;
        protected DetailLine<T> Label;
        protected Android.Widget.TextView _button;
        /// <summary>
        /// Built last in Initialize with LayoutChildren as its callback; while IsLocked reports
        /// true, LayoutChildren leaves children and rotation untouched.
        /// </summary>
        private Weltador.Uma.Controls.Calendar.ActivityLock _activityLock;
        /// <summary>
        /// These are the target and the applied rotation of the » button, 90 when expanded and 0
        /// when collapsed; they differ only until LayoutChildren animates the button.
        /// </summary>
        float _desiredRotation;
        float _actualRotation;
        public Android.Util.DisplayMetrics _metrics;

        bool _expanded;
        bool _canTap;

        public int ID { get; set; }
        /// <summary>
        /// Int32.MinValue means the header is in no group: OtherGroupMembers never matches it, so
        /// SingleOpenGroup collapses nothing for such headers.
        /// </summary>
        public int GroupId { get; set; } = Int32.MinValue;
        List<IDetailLine> Childrens = new List<IDetailLine>();
        /// <summary>
        /// The auto-property defaults are in place before Initialize runs during construction, and
        /// the header, label and button are sized there once. Later changes to these factors only
        /// affect child rows placed by LayoutChildren. At 1080×1920 px the row is
        /// floor(1920×0.07)=134 px high, the label is floor(1080×0.858)=926 px wide and the button
        /// floor(1080×0.142)=153 px wide.
        /// </summary>
        public float LableHeightFactor { get; set; } = 0.07f;
        public float LableWidthFactor { get; set; } = 0.858f;
        public float ButtonWidthFactor { get; set; } = 0.142f;
        public float TextHorizontalPadding { get; set; } = 0.04f;
        public float TextVerticalPadding { get; set; } = 0.003f;
        public float ChildrenHeightFactor { get; set; } = 0.30f;
        public bool IsExpando { get; set; } = true;

        public ExpandoHeader(Android.Content.Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public bool SingleOpenGroup { get; set; }

        public bool Expanded
        {
            get
            {
                return _expanded;
            }

            set
            {
                // Only a real change runs HandleExpandoChange, so assigning the current value
                // neither relayouts nor collapses siblings.
                if(_expanded != value)
                {
                    _expanded = value;
                    HandleExpandoChange();
                }
            }
        }

        private IEnumerable<IExpandoHeader> OtherGroupMembers
        {
            get
            {
                // Any sibling view is filtered to IExpandoHeader, and a sibling with the same ID
                // is treated as this header and skipped; a header with no parent gets null.
                if (this.Parent != null)
                {
                    // The sibling headers in the parent that share this header's group.
                    return ((Android.Views.ViewGroup)this.Parent).GetSubViews().OfType<IExpandoHeader>().Where(i => i.GroupId != Int32.MinValue && i.GroupId == this.GroupId && !(i.ID == this.ID));
                }
                return null;
            }
        }

        public bool CanTap
        {
            get { return _canTap; }

            set
            {
                _canTap = value;

                // Only children already in the list receive the flag; children added later through
                // Add keep their own CanTap.
                SetChildStates();
            }
        }

        public bool IsAlwaysExpandable { get; set; }

        public bool CanExpand
        {
            // True only when IsExpando is set and either Childrens has entries according to HasAny
            // or IsAlwaysExpandable is set.
            get { return IsExpando && (Childrens.HasAny() || IsAlwaysExpandable); }
        }

        private bool NeedsExpandoStateChange
        {
            get { return CanExpand && ! (_desiredRotation == _actualRotation); }
        }

        public bool ShowValue
        {
            get
            {
                return this.Label.ShowValue;
            }
            set
            {
                this.Label.ShowValue = value;
            }
        }

        public string LabelText
        {
            get
            {
                return this.Label.TextLable;
            }
            set
            {
                this.Label.TextLable = value;
            }
        }

        public T LabelValue
        {
            get
            {
                return this.Label.Value;
            }
            set
            {
                this.Label.Value = value;
            }
        }

        /// <summary>
        /// Reads and writes the same label value as LabelValue.
        /// </summary>
        public T Value
        {
            get
            {
                return this.Label.Value;
            }
            set
            {
                this.Label.Value = value;
            }
        }

        public bool SyncRequired
        {
            get
            {
                return this.Label.SyncRequired;
            }
            set
            {
                this.Label.SyncRequired = value;
            }
        }

        public void Clear()
        {
            // Children are hidden with Gone and dropped from the list but not removed from the
            // layout; every entry must be a View or the Cast throws.
            foreach(var child in Childrens.Cast<Android.Views.View>())
            {
                child.Visibility = Android.Views.ViewStates.Gone;
            }
            this.Childrens.Clear();
        }

        public void Add(IDetailLine child)
        {
            lock (Childrens)
            {
                this.Childrens.Add(child);
                // Lays out at once, so an expanded header shows the new line immediately unless a
                // SuspendLayout token is held.
                LayoutChildren();
            }
        }
		
		public void UpdateStateDisplay()
        {
            // Null entries are skipped. With no remaining entries the label falls back to Created.
            var applicableChildrens = Childrens.Where(i => i != null);
            if ( ! applicableChildrens.HasAny())
            {
                this.Label.SyncState = SynchronizationState.Created;
                return;
            }

            foreach (var child in applicableChildrens)
            {
                child.UpdateStateDisplay();
            }

            // Each child refreshes first, then the label takes the highest-ordered
            // SynchronizationState among the children.
            this.Label.SyncState = applicableChildrens.Max(i => i.SyncState);
        }

        public IDisposable SuspendLayout()
        {
            // The token comes from the lock built in Initialize; children added while it is held
            // are not shown until LayoutChildren runs again unlocked.
            return _activityLock.GetLockToken();
        }

        void SetChildStates()
        {
            foreach (var child in Childrens.Where(i => i != null))
            {
                child.CanTap = this.CanTap;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            // Invisible rather than Gone keeps the button's width in the strip, so the label
            // doesn't move when expandability changes.
            _button.Visibility = CanExpand ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }


        void Initialize()
        {
            _metrics = this.Resources.DisplayMetrics;
            ScreenWidth = _metrics.WidthPixels;
            ScreenHeight = _metrics.HeightPixels;

            marginExpandablePanel = new Android.Widget.LinearLayout.LayoutParams(ScreenWidth, (int)Math.Floor(ScreenHeight * LableHeightFactor));
            marginExpandablePanel.SetMargins(2, 5, 2, 0);
            this.Header = new Android.Widget.LinearLayout(_context);
            this.Header.SetBackgroundColor(Colors.LightGrayBackgroundColor.AsDroidColor());
            this.AddView(this.Header, marginExpandablePanel);

            // GetHeader is virtual and called from the constructor, so an override runs before the
            // derived class's constructor body and must not rely on its fields.
            this.Label = GetHeader(this._context);
            this.Label.TextSize = 15;
            this.Label.TextColor = Colors.WeltadorLightBlack.AsDroidColor();
            this.Label.TextLableWidthFactor = 0.6f;
            this.Label.ValueLableWidthFactor = 0.4f;
            this.Label.NextbuttonWidthFactor = 0;

            this.Label.BackgroundColor = Colors.LightGrayBackgroundColor.AsDroidColor();
            this.Label.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams((int)Math.Floor(ScreenWidth * LableWidthFactor), (int)Math.Floor(ScreenHeight * LableHeightFactor));
            this.Header.AddView(this.Label);

            this._button = new Android.Widget.Button(_context)
            {
                 Text = "»",
                 Gravity = Android.Views.GravityFlags.Center
            };
            this._button.SetTextSize(Android.Util.ComplexUnitType.Sp, 25);
            this._button.SetBackgroundColor(Colors.LightGrayBackgroundColor.AsDroidColor());
            this._button.SetTextColor(Colors.WeltadorLightBlack.AsDroidColor());
            // Background = null drops the color drawable set two lines above, so the button has no
            // background and the header's gray shows through.
            this._button.Background = null;
            this._button.SetPadding(0, 0, 0, 0);
            this._button.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams((int)Math.Floor(ScreenWidth * ButtonWidthFactor), (int)Math.Floor(ScreenHeight * LableHeightFactor));
            this.Header.AddView(this._button);

            this._button.Click += _button_Click; 

            this._activityLock = new Weltador.Uma.Controls.Calendar.ActivityLock(() =>
            {
                LayoutChildren();
            });

        }

        protected virtual DetailLine<T> GetHeader(Android.Content.Context context)
        {
            return new DetailLine<T>(context);
        }

        void HandleExpandoChange()
        {
            // Each sibling's own setter runs its HandleExpandoChange and removes its children;
            // because that sibling is collapsing, it doesn't reach further siblings.
            if (Expanded && SingleOpenGroup )
            {
                foreach (var i in OtherGroupMembers.Where(i => i.Expanded))
                {
                    i.Expanded = false; 
                }
            }

            _desiredRotation = Expanded ? 90 : 0;
            lock (Childrens)
            {
                LayoutChildren();
            }
        }

        void LayoutChildren()
        {
            if (_activityLock.IsLocked)
            {
                return;
            }

            // A header that can't expand skips the animation and keeps its old applied rotation;
            // the next LayoutChildren after Add catches up.
            if (NeedsExpandoStateChange)
            {
                this._button.Animate()
                    .Rotation(_desiredRotation);
                _actualRotation = _desiredRotation;
            }

            foreach (var child in Childrens.Cast<Android.Views.View>())
            {
                // When collapsed, every child line is removed from the header.
                if (Expanded)
                {
                    // A line already shown stays where it is; only lines not yet on the header
                    // are added.
                    if (child.Parent == null)
                    {
                        child.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(ScreenWidth, (int)Math.Floor(ScreenHeight * LableHeightFactor));
                        this.AddView(child);
                    }
                }
                else
                {
                    this.RemoveView(child);
                }
            }
        }



        void _button_Click(object sender, EventArgs e)
        {
            // The button toggles the state, so one click runs the whole expand or collapse path.
            this.Expanded = !Expanded;
        }
    }
}
