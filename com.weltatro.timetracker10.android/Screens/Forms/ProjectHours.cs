/*
 * Runs the project hours form as a portrait activity with no navigation menu, where saving or
 * cancelling goes back. The form is filled from a ProjectHoursParameters held in a field: the
 * injection method Initialize takes it from a global unless data was restored, and OnNavigateTo
 * takes it from its navigation argument, both then calling InitializeForm. That method titles the
 * form add or edit, resolves the form data, shows its Form in a FormLayout, hosts a delete button
 * and loads the parameters; property changes keep the button's visibility tied to CanDelete and
 * the after-delete event closes the screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Framework.Data;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;
using com.weltatro.timetracker10.android.Controls.DeleteButton;
using TimeTracker.Core;

namespace com.weltatro.timetracker10.android.Screens.Forms
{
    [Activity(Label = "ProjectHours", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProjectHours : FormActivity<ProjectHoursFormData>
    {
        private INavigationService _navigationService;
        ProjectHoursFormData _formData;
        Weltador.Uma.UI.Forms.FormLayout _formLayout;
        ProjectHoursParameters _parameters;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // This title holds only until InitializeForm sets the add or edit title.
            Title = TimeTracker.Localisation.Resources.ProjectTime;

            this.SetContentView(Resource.Layout.ProjectHoursFormActivity);
            // BuildUp runs Initialize, which can reach FindViewById in InitializeForm, so the
            // layout is set first.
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
        public async void Initialize(INavigationService navigationService)
        {
            _navigationService = navigationService;

            if (!RestoredFormData)
            {
                // Parameters are kept in a field so that both Initialize and OnNavigateTo can feed
                // InitializeForm. A form the system re-creates finds none and closes.
                _parameters = Global.ProjectHoursParamGlobal;
                Global.ProjectHoursParamGlobal = null;
                if (_parameters == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm();
            }
        }

        public async void OnNavigateTo(object navParam)
        {
            // navParam must be a ProjectHoursParameters; the cast throws for any other type.
            _parameters = (ProjectHoursParameters)navParam;
            await InitializeForm();
        }

        private async System.Threading.Tasks.Task InitializeForm()
        {
            // A null ProjectHoursLine means a new entry and picks the add title; otherwise the
            // edit title.
            Title = _parameters.ProjectHoursLine == null ? TimeTracker.Localisation.Resources.FormTitleAdd : TimeTracker.Localisation.Resources.FormTitleEdit;

            // Each call resolves a fresh form data object, creates a new FormLayout and adds
            // another delete button, replacing what the fields held before.
            _formData = Weltador.Uma.Framework.Resolver.Resolve<ProjectHoursFormData>();
            base.FormData = _formData;
            _formLayout = new Weltador.Uma.UI.Forms.FormLayout(this);
            llDelete = FindViewById<LinearLayout>(Resource.Id.CalendarEventDeleteButton);

            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);

            // The layout shows the form data's Form, and the handlers are attached before
            // LoadAsync so changes raised during loading already reach UpdateUI.
            _formLayout.Form = _formData.Form;
            _formData.PropertyChanged += FormData_PropertyChanged;
            _formData.OnAfterDelete += FormData_OnAfterDelete;
            _deleteButton.Click += DeleteButton_Click;

            await base.FormData.LoadAsync(_parameters);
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
            // Closing after a delete is left to the OnAfterDelete handler.
            await _formData.DeleteAsync();
        }

        private void UpdateUI()
        {
            // Hidden is the inverse of CanDelete.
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
