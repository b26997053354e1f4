using Android.App;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Knows the activity in the foreground.
    /// </summary>
    public interface IActivityService
    {
        /// <summary>
        /// The resumed activity, or null.
        /// </summary>
        Activity CurrentActivity { get; }
    }
}
