// Stand-in for Android.Text.InputTypes (Android host API)
using System;

namespace Android.Text
{
    /// <summary>
    /// Kinds of text input.
    /// </summary>
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationPassword = 128,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192
    }
}
