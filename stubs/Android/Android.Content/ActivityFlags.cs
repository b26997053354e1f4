// Stand-in for Android.Content.ActivityFlags (Android host API)
using System;

namespace Android.Content
{
    /// <summary>
    /// Intent flags that shape the back stack.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        NoHistory = 0x40000000
    }
}
