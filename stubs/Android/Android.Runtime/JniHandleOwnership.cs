// Stand-in for Android.Runtime.JniHandleOwnership (Android host API)
namespace Android.Runtime
{
    /// <summary>
    /// How a Java handle handed to a constructor is owned.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16
    }
}
