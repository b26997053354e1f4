/*
 * Draws one tappable row of a detail list: a caption, a formatted value of type T, a trailing
 * marker text and a small colored bulb for synchronization state. Property setters push their
 * values straight into the child TextViews that Initialize creates, so those setters work only
 * after construction. OnMeasure sets the paddings; OnLayout positions the children by hand in
 * fixed width shares and reapplies font size and marker visibility. UpdateStateDisplay reads sync
 * and pending-delete state from VM and DataRow, and that state drives the bulb color and the
 * strike-through styling. DaysDetailsNoSelection is a separate panel holding one message.
 */
using System;
using System.Windows.Input;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Controls.Calendar.Android;

namespace com.weltatro.timetracker10.android
{
    public class DetailLine<T> : CalendarButton, Controls.IDetailLine
    {
        Android.Content.Context _context;
        TextView _textLabel;
        TextView _valueLable;
        TextView _nextButton;
        float textHeight;
        SyncBulb _syncBulb;

        bool _syncRequired;
        /// <summary>
        /// Recolors the bulb only when the value actually changes; SyncState writes the same bulb
        /// background, so whichever setter runs last decides its color.
        /// </summary>
        public bool SyncRequired {
            get { return _syncRequired;}
            set {
                if (_syncRequired != value)
                {
                    _syncRequired = value;
                    SetSyncRequriedIndicator();
                }
            }
        }            

        public void SetSyncRequriedIndicator()
        {
            _syncBulb.BackgroundColor = TimeTracker.Core.TimeTrackerCalendarVM.MapSyncRequiredColor(SyncRequired).AsDroidColor();
        }

        TimeTracker.Core.SynchronizationState _syncState;
        /// <summary>
        /// Changing the state recolors the bulb and calls RefreshDrawableState so drawable state is
        /// re-queried; assigning the current value does nothing.
        /// </summary>
        public TimeTracker.Core.SynchronizationState SyncState {
            get { return _syncState;}
            set {
                if (_syncState != value)
                {
                    _syncState = value;
                    SetSyncBulb();
                    RefreshDrawableState();
                }
            }
        }            

        public ICommand Command {get;set;}

        public TimeTracker.Core.TimeTrackerCalendarVM VM {get;set;}
        /// <summary>
        /// Acts only when both VM and DataRow are set and the cached state differs from
        /// VM.SyncState. It then takes the state from the row, checking an editable row first, then
        /// a day summary row, and otherwise falling back to Current.
        /// </summary>
        public void UpdateStateDisplay()
        {
            if (VM != null && DataRow != null) {
                if (_syncState != VM.SyncState) {
                    var editableRow = DataRow as TimeTracker.Data.IEditableData;
                    if (editableRow != null)
                    {
                        SyncState = editableRow.SyncState;
                        // Through Deleted, so a row pending deletion is struck through.
                        Deleted = VM.IsPendingDelete((Weltador.Uma.Data.RowBase)DataRow);
                    }
                    else
                    {
                        var summaryRow = DataRow as TimeTracker.Data.IDaySummaryRecord;
                        if (summaryRow != null)
                        {
                            SyncState = summaryRow.SyncState;
                            // Assigns the field directly, so SetDeletedTextStriker does not run
                            // and the text styling is left as it was.
                            _deleted = false;

                        }
                        else
                        {
                            SyncState = TimeTracker.Core.SynchronizationState.Current;
                        }
                    }
                }
            }
        }

        public bool ShowValue {
            get;
            set;
        } = true;

        /// <summary>
        /// Width shares of the inner width for caption, value and marker: 0.66 + 0.2 + 0.15 = 1.01,
        /// plus twice MarginHorizontalFactor between caption and marker.
        /// </summary>
        public float TextLableWidthFactor {
            get;
            set;
        } = 0.66f;

        public float ValueLableWidthFactor {
            get;
            set;
        } = 0.2f;

        public float NextbuttonWidthFactor {
            get;
            set;
        } = 0.15f;

        public float TextViewVerticalPaddingFactor {
            get;
            set;
        } = 0.25f;

        public float TextViewHorizontalPaddingFactor {
            get;
            set;
        } = 0.05f;

        public float TextHeightFactor {
            get;
            set;
        } = 1f;

        public Color DeletedTextColor {
            get;
            set;
        } = Color.Gray;

        string _textLableValue;
        public string TextLable {

            get{return _textLableValue;}
            // Writes into the child view immediately; this needs Initialize to have created
            // _textLabel.
            set{_textLableValue=value; _textLabel.Text = _textLableValue;}
        }

        public object Payload {get;set;}
        public object DataRow {get;set;}
        public float MarginHorizontalFactor {get;set;}


        T _value;
        public T Value{

            get{return _value;}
            // Refreshes the label through FormattedValue, so a subclass override changes what both
            // this setter and SetDeletedTextStriker display.
            set{_value = value; _valueLable.Text = FormattedValue; }
        }

        protected virtual string FormattedValue => Value.ToString();

        string _next;
        public string Next{

            get{return _next;}
            set{_next = value; _nextButton.Text = _next;}
        }

        Color _textColor;
        public Color TextColor{

            get{return _textColor;}
            // Colors the caption and the value but not the marker, which uses NextColor.
            set{_textColor= value; _textLabel.SetTextColor(_textColor); _valueLable.SetTextColor(_textColor);}
        }

        Color _nextColor;
        public Color NextColor{

            get{return _nextColor;}
            set{_nextColor= value;  _nextButton.SetTextColor(_nextColor);}
        }

        Color _backgroundColor;
        public Color BackgroundColor{

            get{return _backgroundColor;}
            set{_backgroundColor= value; SetBackgroundColor(_backgroundColor);}
        }

        public DetailLine(Android.Content.Context context):base(context){
            this._context = context;
            Initialize();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var widthMeasure = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec);
            var heightMeasure = Android.Views.View.MeasureSpec.GetSize(heightMeasureSpec);

            // With TextHeightFactor 1, textHeight equals the inner height. Example: inner 400 x 60
            // gives a top and bottom padding of floor(60 * 0.25) = 15 and a caption indent of
            // floor(400 * 0.05) = 20.
            var width_cell = widthMeasure - PaddingLeft - PaddingRight;
            var height_cell = heightMeasure - PaddingBottom - PaddingTop; 

            textHeight =  height_cell * TextHeightFactor;

            int top = (int)Math.Floor(textHeight * TextViewVerticalPaddingFactor);
            int left = (int)Math.Floor(width_cell * TextViewHorizontalPaddingFactor);
            int right = 0;
            int bottom = (int)Math.Floor(textHeight * TextViewVerticalPaddingFactor);

            // The labels get the same top and bottom padding; only the text label is indented.
            _textLabel.SetPadding(left, top, 0, bottom);
            _valueLable.SetPadding(0, top, right, bottom);
            // The marker gets only top padding, so its text lines up with the first line of the
            // caption.
            _nextButton.SetPadding(0, top, 0, 0 );

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }


        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // Children are placed by hand after the base layout, so this positioning overrides
            // where the base layout put them.
            LayoutControls();
        }

        void LayoutControls()
        {
            var globalWidth = Width;
            var globalHeight = Height;
            var width_cell = globalWidth - PaddingLeft - PaddingRight;
            var height_cell = globalHeight - PaddingBottom - PaddingTop;
            var horizontalMargin = width_cell * MarginHorizontalFactor;

            textHeight =  height_cell * TextHeightFactor;
            
            // The bulb sits at a fixed 25 x 25 pixel square near the top-left corner, whatever the
            // row size.
            _syncBulb.Layout(5, 5, 30, 30);

            // Example: inner width 400 and MarginHorizontalFactor 0 give a caption of 264 (0.66 *
            // 400), a value box of 80 starting at PaddingLeft + 264, and a marker of 60 directly
            // after the value.
            var x = width_cell * TextLableWidthFactor;

            var l0 = PaddingLeft;
            var r0 = (int)Math.Floor(l0 + x);
            // With TextHeightFactor 1 this reduces to (PaddingTop + PaddingBottom) / 2, so the
            // text band fills the inner height and is centred in the padding.
            var t0 = (int)Math.Floor(  (height_cell - textHeight + PaddingTop + PaddingBottom) / 2);
            var b0 = (int)Math.Floor(t0 + textHeight);

            _textLabel.Layout(l0, t0, r0, b0);

            var l1 = l0;
            var r1 = r0;
            var t1 = t0;
            var b1 = b0;


            var valueLabelWidth = width_cell * ValueLableWidthFactor;

            var l2 = (int)Math.Floor(l1 + x + horizontalMargin);
            var r2 = (int)Math.Floor(l2 + valueLabelWidth+ horizontalMargin);
            var t2 = t1;
            var b2 = b1;

            _valueLable.Layout(l2, t2, r2, b2);

            l1 = l2;
            r1 = r2;
            t1 = t2;
            b1 = b2;


            var nextButtonWidth = width_cell * NextbuttonWidthFactor;

            var l3 = r1;
            var r3 = (int)Math.Floor(l3 + nextButtonWidth);
            var t3 = t1;
            var b3 = b1;

            _nextButton.Layout(l3, t3, r3, b3);
            // The font size is applied here rather than in the TextSize setter, so a new size
            // shows only after the next layout pass.
            setFontSize();
            // Invisible rather than Gone, so the marker's space is kept when tapping is off.
            _nextButton.Visibility = CanTap ? ViewStates.Visible : ViewStates.Invisible;

        }
            public void SetSyncBulb()
        {
            _syncBulb.BackgroundColor =TimeTracker.Core.TimeTrackerCalendarVM.MapSyncColor(SyncState).AsDroidColor();
        }

        bool _boldproperty;
        public bool Boldproperty{

            get{return _boldproperty;}
            // Applies to caption, value and marker alike; passing a null typeface keeps the
            // default font family and changes only the style.
            set{_boldproperty= value; setFontStyles();}
        }
        public void setFontStyles()
        {
            var style = Boldproperty ? TypefaceStyle.Bold : TypefaceStyle.Normal;
            _textLabel.SetTypeface(null, style);
            _valueLable.SetTypeface(null, style);
            _nextButton.SetTypeface(null, style);
        }
        bool _deleted;
        public bool Deleted{

            get{return _deleted;}
            // Every assignment, including repeating the same value, reapplies the styling through
            // SetDeletedTextStriker.
            set{_deleted = value; SetDeletedTextStriker();}
        }

        float _textSize;
        public float TextSize{

            get{return _textSize;}
            set{_textSize= value;}
        }

        public void setFontSize()
        {
            _textLabel.SetTextSize (Android.Util.ComplexUnitType.Sp, TextSize);
            _valueLable.SetTextSize (Android.Util.ComplexUnitType.Sp, TextSize);
            _nextButton.SetTextSize (Android.Util.ComplexUnitType.Sp, TextSize);
        }

        public new bool CanTap
        {
            get { return base.CanTap; }
            set { base.CanTap = value; }
        }

        public void SetDeletedTextStriker()
        {
            if (_deleted) {
                _textLabel.SetTextColor(DeletedTextColor);
                // Assigning StrikeThruText replaces all other paint flags on the label, while the
                // branch below clears only that one bit with & ~.
                _textLabel.PaintFlags = PaintFlags.StrikeThruText;
                _valueLable.SetTextColor(TextColor);
                _valueLable.Text = FormattedValue;
                _valueLable.PaintFlags = PaintFlags.StrikeThruText;
            } else {
                _textLabel.SetTextColor(TextColor);
                _textLabel.PaintFlags &= ~PaintFlags.StrikeThruText;
                _valueLable.SetTextColor(TextColor);
                _valueLable.PaintFlags &= ~PaintFlags.StrikeThruText;
            }
        }


        void Initialize()
        {
            // Rows start non-tappable; a tap runs Command with the row itself as the parameter and
            // is ignored while Command is null.
            CanTap = false;
            OnTapped += (s,e)=>{if (Command != null) Command.Execute(this);};
            _textLabel = new TextView(_context)
            {
                Gravity = GravityFlags.Left
            };
            AddView(_textLabel);

            _valueLable = new TextView(_context)
            {
                Gravity = GravityFlags.Right
            };
            AddView(_valueLable);

            _nextButton = new TextView(_context)
            {
                Gravity = GravityFlags.Center
            };
            AddView(_nextButton);
            // Added last, so the bulb draws above the caption it overlaps, and it stays
            // transparent until a sync state is set.
            _syncBulb  = new SyncBulb(_context);
            _syncBulb.BackgroundColor = Android.Graphics.Color.Transparent;
            AddView(_syncBulb);
        }

    }

    public class DaysDetailsNoSelection : LinearLayout
    {
        Android.Content.Context _context;
        TextView noSelectionMsg;

        public float TextLableWidthFactor {
            get;
            set;
        } = 1;

        public float TextHeightFactor {
            get;
            set;
        } = 0.5f;

        public static int ViewIdentity { get; set; }


        public DaysDetailsNoSelection (Android.Content.Context context) : base(context)
        {
            this._context = context;
            Initialize ();
        }

        /// <summary>
        /// The base layout is not called, so the message is the only child placed, at full inner
        /// width and TextHeightFactor of the inner height.
        /// </summary>
        protected override void OnLayout (bool changed, int l, int t, int r, int b)
        {
            var width_cell = Width - PaddingLeft - PaddingRight;
            var height_cell = Height - PaddingTop - PaddingBottom;

            var x = width_cell * TextLableWidthFactor;
            var y = height_cell * TextHeightFactor;

            var l0 = PaddingLeft;
            var r0 = l0 + (int)Math.Floor(x);
            // Example: an inner height of 200 with factor 0.5 gives a band of 100 from t0 = 50 to
            // b0 = 150, centred vertically.
            var t0 = (int)Math.Floor(height_cell - y) / 2;
            var b0 = t0 + (int)Math.Floor(y);

            noSelectionMsg.Layout(l0, t0, r0, b0);
        }

        public void Initialize ()
        {
            noSelectionMsg = new TextView (_context) {
                Text = TimeTracker.Localisation.Resources.NoDaySelectionText

            };
            // Fixed 6-pixel side padding, which reduces the width the message is laid out in.
            SetPadding (6, 0, 6, 0);
            noSelectionMsg.SetTextColor (Weltador.Uma.Controls.CalendarControl.Colors.WeltadorDarkGreen.AsDroidColor ());
            noSelectionMsg.SetTextSize (Android.Util.ComplexUnitType.Sp, 18);
            AddView (noSelectionMsg);
        }
    }

}
