using Android.App;
using Weltador.Uma.Framework.UI.Controls;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Moves between the app's screens.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// The drawer menu of the screens that show one.
        /// </summary>
        NavigationMenu AppNavigationMenu { get; set; }

        void NavigateTo(NavigationLocation location);

        void NavigateTo<TActivity>() where TActivity : Activity;

        /// <summary>
        /// Opens the activity as the only screen on the back stack.
        /// </summary>
        void NavigateToRoot<TActivity>() where TActivity : Activity;

        /// <summary>
        /// Opens the activity as the only screen on the back stack and hands it the parameter through its public
        /// OnNavigateTo(object).
        /// </summary>
        void NavigateToRoot<TActivity, TParam>(TParam navParam) where TActivity : Activity;
    }
}
