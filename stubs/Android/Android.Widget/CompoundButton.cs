// Stand-in for Android.Widget.CompoundButton (Android host API)
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    /// <summary>
    /// A button with a checked state that a click toggles.
    /// </summary>
    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context)
        {
            Click += (s, e) => Toggle();
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    // A handler that sets Checked again raises CheckedChange again here; Android
                    // skips the nested notification while one is being delivered.
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Toggle() => Checked = !Checked;

        /// <summary>
        /// Arguments of CheckedChange.
        /// </summary>
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }
}
