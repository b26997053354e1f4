// Stand-in for Android.Graphics.PaintFlags (Android host API)
using System;

namespace Android.Graphics
{
    /// <summary>
    /// Paint flags.
    /// </summary>
    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        UnderlineText = 8,
        StrikeThruText = 16
    }
}
