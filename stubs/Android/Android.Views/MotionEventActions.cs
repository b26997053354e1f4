// Stand-in for Android.Views.MotionEventActions (Android host API)
namespace Android.Views
{
    /// <summary>
    /// Touch actions.
    /// </summary>
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4
    }
}
