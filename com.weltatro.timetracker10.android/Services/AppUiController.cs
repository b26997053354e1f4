/*
 * Gives the shared UI controller its Android parts. It picks form and summary layout variants by
 * orientation and opens the summary definition designer as a separate activity. It also serves
 * lookup requests through a dialog.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Weltador.Uma.Controls.CalendarControl;
using Weltador.Uma.Framework;
using Weltador.Uma.Framework.Profiles;
using Weltador.Uma.Framework.Security;
using Weltador.Uma.Framework.UI;
using Weltador.Uma.UI.Controls;
using Weltador.Uma.UI.Controls.Input;
using Weltador.Uma.UI.Dialogs;
using Weltador.Uma.UI.Helpers;
using Weltador.Uma.UI.Lists;
using Weltador.Uma.UI.Model;
using Weltador.Uma.UI.Services;
using Weltador.Uma.UI.Summaries;
using Weltador.Uma.Utility;
using TimeTracker;
using TimeTracker.Core;
using TimeTracker.Core.Commands;
using com.weltatro.timetracker10.android.Controls;
using com.weltatro.timetracker10.android.Screens;

namespace com.weltatro.timetracker10.android.Services
{
    internal class AppUiController : UiController, ILookupService
    {
        private readonly IActivityService _activityService;

        public AppUiController(IUiMetaModel uiMetaModel, IRoamingProfile roamingProfile, IPermissions permissions, IActivityService activityService)
            : base(uiMetaModel, roamingProfile, permissions)
        {
            _activityService = activityService;
        }

        protected override string GetFormLayoutVariant(Orientation? desiredOrientation)
        {
            // The orientation may be null; LayoutVariantHelper does the choosing.
            return LayoutVariantHelper.GetFormLayoutVariant(desiredOrientation);
        }

        protected override string GetSummaryDefLayoutVariant(Orientation? desiredOrientation)
        {
            return LayoutVariantHelper.GetSummaryDefLayoutVariant(desiredOrientation);
        }

        protected override IEnumerable<string> GetDesignerLayoutVariants()
        {
            // The designer is always offered these same two variants.
            return new[] { "Regular", "Wide" };
        }

        protected override async Task<bool> ShowSummaryDefDesigner(IEnumerable<SummaryDef> summaryDefVariants, IEnumerable<object> exampleItems)
        {
            // The designer is started from the current activity and needs
            // StartActivityForResultAsync, so any activity that is not a UmaActivity raises an
            // exception.
            var activity = _activityService.CurrentActivity as UmaActivity;
            if (activity == null)
            {
                throw new System.InvalidOperationException("Current activity must be a UmaActivity to open a DesignerDialog .");
            }

            var intent = new Intent(activity, typeof(SummaryDefDesignerDialog));
            // Passes the variants to the designer activity and waits until it returns a result.
            var result = await activity.StartActivityForResultAsync(intent, summaryDefVariants);

            // Only Result.Ok counts as success; a cancelled result or any other code gives false.
            if (result.ResultCode == Result.Ok)
            {
                return true;
            }
            return false;
        }

        public async Task<LookupResult<T>> OpenLookup<T>(LookupRequest<T> request)
        {
            // Needs the concrete DialogService type, not just any IDialogService; anything else
            // raises an exception.
            var dialogService = Resolver.Resolve<IDialogService>() as DialogService;
            if (dialogService == null)
            { 
                throw new System.InvalidOperationException("There must be an instance of DialogService registered to open lookup.");
            }

            LookupDialog lookupDialog = null;

            // The setup callback keeps a reference to the dialog, so its Cancelled flag and
            // ListData can be read once the await finishes.
            await dialogService.ShowDialogForResult<LookupItem, LookupDialog>("lookupDialog", dialog =>
            {
                dialog.Request = request;
                // The dialog gets this controller as its summary definition controller.
                dialog.SummaryDefController = this;
                lookupDialog = dialog;
            }, false);

            if (lookupDialog.Cancelled)
            {
                return LookupResult<T>.CreateCanceled();
            }
            else
            {
                return lookupDialog.ListData.GetResult<T>();
            }
        }
    }
}
