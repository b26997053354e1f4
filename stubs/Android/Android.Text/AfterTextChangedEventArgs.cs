// Stand-in for Android.Text.AfterTextChangedEventArgs (Android host API)
using System;

namespace Android.Text
{
    /// <summary>
    /// Arguments of TextView.AfterTextChanged.
    /// </summary>
    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}
