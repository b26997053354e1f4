/*
 * Holds at most one child: setting Content removes the previous view before adding the new one,
 * and setting null just clears the frame.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Weltador.Uma.UI.Controls
{
    /// <summary>
    /// A frame that shows one content view.
    /// </summary>
    public class ContentView : FrameLayout
    {
        private View _content;

        public ContentView(Context context) : base(context)
        {
        }

        public View Content
        {
            get { return _content; }
            set
            {
                // Without this removal the old view would stay stacked under the new one.
                if (_content != null)
                {
                    RemoveView(_content);
                }
                _content = value;
                if (value != null)
                {
                    AddView(value);
                }
            }
        }
    }
}
