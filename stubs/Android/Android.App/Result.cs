// Stand-in for Android.App.Result (Android host API)
namespace Android.App
{
    /// <summary>
    /// Result codes of an activity started for a result.
    /// </summary>
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }
}
