/*
 * Names the four directions a swipe gesture can be reported in.
 */
namespace Weltador.Uma.Controls.CalendarControl
{
    public enum SwipeDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
