// Stand-in for Android.App.AlertDialog (Android host API)
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// A dialog with a title, a message and up to three buttons; a button runs
    /// its handler and closes the dialog.
    /// </summary>
    public partial class AlertDialog : Dialog
    {
        private readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        private string _message;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message) => _message = message;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => _buttons[whichButton] = (text, handler);

        /// <summary>
        /// Views are built once, on the first Show, so a title, message or button set later never
        /// appears, whereas Android's AlertDialog updates a shown title or message.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var layout = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (TitleText != null)
            {
                layout.AddView(new TextView(Context) { Text = TitleText });
            }
            if (_message != null)
            {
                layout.AddView(new TextView(Context) { Text = _message });
            }
            var bar = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            foreach (var which in new[] { -3, -2, -1 })
            {
                if (_buttons.TryGetValue(which, out var b))
                {
                    var button = new Button(Context) { Text = b.Text };
                    button.Click += (s, e) => Close(b.Handler, which);
                    bar.AddView(button);
                }
            }
            layout.AddView(bar);
            SetContentView(layout);
        }

        private void Close(EventHandler<DialogClickEventArgs> handler, int which)
        {
            handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }
    }
}
