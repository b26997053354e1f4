// Stand-in for Android.Views.ShowAsAction (Android host API)
using System;

namespace Android.Views
{
    /// <summary>
    /// Whether a menu item shows in the action bar or the overflow.
    /// </summary>
    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8
    }
}
