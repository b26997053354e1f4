// Stand-in for Android.Widget.Toast (Android host API)
using Android.Content;
using Android.Host;

namespace Android.Widget
{
    /// <summary>
    /// A short message; the device shows the last one shown.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Current.LastToast = Text;
    }
}
