/*
 * Runs the absence request form as a portrait activity with no navigation menu, where saving or
 * cancelling goes back. OnCreate sets the layout and then builds up the activity, which calls the
 * injection method Initialize; unless form data was restored, that takes the parameters left in a
 * global, clears the global and hands them to InitializeForm. InitializeForm resolves the form
 * data, adds a delete button and loads the parameters; every property change then shows or hides
 * the button by CanDelete, and the after-delete event closes the screen. OnDestroy unhooks those
 * handlers and disposes what InitializeForm made.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.weltatro.timetracker10.android.Controls.DeleteButton;
using Weltador.Uma.Framework.Data;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using TimeTracker.Core;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;

namespace com.weltatro.timetracker10.android.Screens.Forms
{
    [Activity(Label = "AbsenceRequest", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AbsenceRequest : FormActivity<AbsenceRequestFormData>
    {
        private INavigationService _navigationService;
        AbsenceRequestFormData _formData;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;

        Weltador.Uma.UI.Forms.FormLayout _formLayout;
        Android.Views.ViewGroup.LayoutParams param;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.AbsenceRequestFormActivity);
            // BuildUp runs Initialize, which reaches FindViewById through InitializeForm before
            // its first await, so the content view has to be set first.
            Weltador.Uma.Framework.Resolver.BuildUp(this);
            this.GoBackOnCancel = true;
            this.GoBackOnSave = true;
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }

        [InjectionMethod]
        public async void Initialize(TimeTracker.Core.Interfaces.IDataHandler data, Weltador.Uma.Framework.UI.IUiController uiController, Weltador.Uma.UI.Services.INavigationService navigationService, Weltador.Uma.Framework.Data.IUpdateHandler updateHandler, Weltador.Uma.UI.Services.ILookupService lookupService, Weltador.Uma.UI.Services.IDialogService dialogService)
        {
            _navigationService = navigationService;

            // Form data restored from saved state is used as it is; otherwise parameters are taken
            // once from the global and then cleared. A form the system re-creates finds none and
            // closes.
            if (!RestoredFormData)
            {
                var parameters = Global.AbsenceRequestParamGlobal;
                Global.AbsenceRequestParamGlobal = null;
                if (parameters == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm(parameters);
            }
        }

        private async System.Threading.Tasks.Task InitializeForm(TimeTracker.Core.Parameters.AbsenceRequestParameters parameters)
        {
            // A null HolidayRequestLine means a new request and picks the add title; any line
            // picks the edit title.
            Title = parameters.HolidayRequestLine == null ? TimeTracker.Localisation.Resources.FormTitleAdd : TimeTracker.Localisation.Resources.FormTitleEdit;

            // Each call resolves a fresh form data object and also sets it as the base activity's
            // FormData.
            _formData = Weltador.Uma.Framework.Resolver.Resolve<AbsenceRequestFormData>();
            base.FormData = _formData;
            // The delete button is hosted in the container with id CalendarEventDeleteButton,
            // which the layout must provide.
            llDelete = FindViewById<LinearLayout>(Resource.Id.CalendarEventDeleteButton);

            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);

            // Handlers are attached before LoadAsync, so property changes raised while the
            // parameters load already update the delete button.
            _formData.PropertyChanged += FormData_PropertyChanged;
            _formData.OnAfterDelete += FormData_OnAfterDelete;
            _deleteButton.Click += DeleteButton_Click;

            await base.FormData.LoadAsync(parameters);
        }

        private void FormData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateUI();
        }

        private void FormData_OnAfterDelete(object sender, EventArgs e)
        {
            Finish();
        }

        private async void DeleteButton_Click(object sender, EventArgs e)
        {
            // Closing the screen after a delete is left to the OnAfterDelete handler rather than
            // done here.
            await _formData.DeleteAsync();
        }

        private void UpdateUI()
        {
            // Hidden is the inverse of CanDelete, so CanDelete false hides the button.
            _deleteButton.Hidden = !_formData.CanDelete;
        }

        protected override void OnDestroy()
        {
            // OnDestroy dereferences _formData, _deleteButton and llDelete, which InitializeForm
            // sets; a form closed for want of parameters has none of them.
            if (_formData != null)
            {
                _formData.PropertyChanged -= FormData_PropertyChanged;
                _formData.OnAfterDelete -= FormData_OnAfterDelete;
                _deleteButton.Click -= DeleteButton_Click;

                _formData.Dispose();
                _deleteButton.Dispose();
                llDelete.Dispose();
            }

            base.OnDestroy();
        }
    }
}
