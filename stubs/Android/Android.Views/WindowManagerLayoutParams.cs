// Stand-in for Android.Views.WindowManagerLayoutParams (Android host API)
namespace Android.Views
{
    /// <summary>
    /// Size, gravity and offset of a window.
    /// </summary>
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public int Y { get; set; }

        public GravityFlags Gravity { get; set; }
    }
}
