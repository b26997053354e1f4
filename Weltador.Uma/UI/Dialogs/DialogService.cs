using System;
using System.Threading.Tasks;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Services;

namespace Weltador.Uma.UI.Dialogs
{
    /// <summary>
    /// Shows dialogs over the current activity.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IActivityService _activityService;

        public DialogService(IActivityService activityService)
        {
            _activityService = activityService;
        }

        /// <summary>
        /// Builds the dialog from the current container, runs setup on it, shows it and completes with its result when
        /// it closes. The tag names the dialog (a fragment tag on the device; not needed here).
        /// </summary>
        public Task<TResult> ShowDialogForResult<TResult, TDialog>(string tag, Action<TDialog> setup, bool cancelable)
            where TDialog : DialogBase<TResult>
        {
            var dialog = Resolver.Resolve<TDialog>();
            setup(dialog);
            return dialog.Show(_activityService.CurrentActivity, cancelable);
        }
    }
}
