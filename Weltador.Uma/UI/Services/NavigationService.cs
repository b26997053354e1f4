using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Weltador.Uma.Framework.UI.Controls;

namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Starts activities from the application context, so navigation also works before any activity exists.
    /// Navigation parameters wait in a static slot named by an intent extra until the started UmaActivity takes them.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private const string ParameterExtra = "Weltador.Uma.NavigationParameter";
        private static readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly Application _application;

        public NavigationService(Application application)
        {
            _application = application;
        }

        public NavigationMenu AppNavigationMenu { get; set; }

        #region Navigation

        public void NavigateTo(NavigationLocation location)
        {
            _application.StartActivity(CreateIntent(location.ActivityType, false));
        }

        public void NavigateTo<TActivity>() where TActivity : Activity
        {
            _application.StartActivity(CreateIntent(typeof(TActivity), false));
        }

        public void NavigateToRoot<TActivity>() where TActivity : Activity
        {
            _application.StartActivity(CreateIntent(typeof(TActivity), true));
        }

        public void NavigateToRoot<TActivity, TParam>(TParam navParam) where TActivity : Activity
        {
            var intent = CreateIntent(typeof(TActivity), true);
            PutParameter(intent, navParam);
            _application.StartActivity(intent);
        }

        private Intent CreateIntent(Type activityType, bool asRoot)
        {
            var intent = new Intent(_application, activityType);
            intent.AddFlags(asRoot ? ActivityFlags.NewTask | ActivityFlags.ClearTask : ActivityFlags.NewTask);
            return intent;
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Keeps a parameter for the activity the intent starts.
        /// </summary>
        internal static void PutParameter(Intent intent, object parameter)
        {
            var key = Guid.NewGuid().ToString();
            _parameters[key] = parameter;
            intent.PutExtra(ParameterExtra, key);
        }

        /// <summary>
        /// Takes the parameter kept for the intent (once).
        /// </summary>
        internal static bool TryTakeParameter(Intent intent, out object parameter)
        {
            parameter = null;
            var key = intent?.GetStringExtra(ParameterExtra);
            return key != null && _parameters.Remove(key, out parameter);
        }

        #endregion
    }
}
