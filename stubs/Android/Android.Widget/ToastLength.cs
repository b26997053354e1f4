// Stand-in for Android.Widget.ToastLength (Android host API)
namespace Android.Widget
{
    /// <summary>
    /// How long a toast shows.
    /// </summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }
}
