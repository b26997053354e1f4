/*
 * Runs the work order hours form as a portrait activity with no navigation menu, where saving or
 * cancelling goes back. OnCreate sets a first title and the layout, then builds up the activity so
 * the injection method Initialize runs and, unless data was restored, takes the parameters from a
 * global into a field. InitializeForm titles the form add or edit, resolves the form data, shows
 * its Form in a FormLayout, hosts a delete button and loads the parameters. Property changes tie
 * the button's visibility to CanDelete, the after-delete event closes the screen, and OnDestroy
 * unhooks and disposes.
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
using TimeTracker.Core;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;
using com.weltatro.timetracker10.android.Controls.DeleteButton;
using System.Threading.Tasks;

namespace com.weltatro.timetracker10.android.Screens.Forms
{
    [Activity(Label = "WorkOrderHours", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WorkOrderHours : FormActivity<WorkOrderHoursFormData>
    {
        private INavigationService _navigationService;
        WorkOrderHoursFormData _formData;
        WorkOrderHoursParameters _parameters;
        Weltador.Uma.UI.Forms.FormLayout _formLayout;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // InitializeForm replaces this title with the add or edit title once parameters are
            // present.
            Title = TimeTracker.Localisation.Resources.WorkOrderTime;

            this.SetContentView(Resource.Layout.WorkOrderHoursFormActivity);
            // BuildUp runs Initialize and, through it, FindViewById in InitializeForm, so the
            // content view must already be set.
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
        public async void Initialize(TimeTracker.Core.Interfaces.IDataHandler data, Weltador.Uma.Framework.UI.IUiController uiController, INavigationService navigationService, IUpdateHandler updateHandler, ILookupService lookupService, IDialogService dialogService)
        {
            _navigationService = navigationService;
            if (!RestoredFormData)
            {
                // Parameters are taken once from the global set by the list screen and then
                // cleared; a form the system re-creates finds none and closes.
                _parameters = Global.WorkOrderHoursParamGlobal;
                Global.WorkOrderHoursParamGlobal = null;
                if (_parameters == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm();
            }
        }

        private async Task InitializeForm()
        {
            // A null WorkOrderCodingRow, as sent by the list's plus menu item, picks the add
            // title; a row from a tapped list item picks the edit title.
            Title = _parameters.WorkOrderCodingRow == null ? TimeTracker.Localisation.Resources.FormTitleAdd : TimeTracker.Localisation.Resources.FormTitleEdit;

            // A fresh form data object is resolved and also becomes the base activity's FormData.
            _formData = Weltador.Uma.Framework.Resolver.Resolve<WorkOrderHoursFormData>();
            base.FormData = _formData;
            // The FormLayout is built on this activity and given the form data's Form before
            // handlers are attached.
            _formLayout = new Weltador.Uma.UI.Forms.FormLayout(this);
            llDelete = FindViewById<LinearLayout>(Resource.Id.CalendarEventDeleteButton);

            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);

            _formLayout.Form = _formData.Form;
            // Attaching handlers before LoadAsync lets changes raised during the load already
            // update the delete button.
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
            // The button is hidden whenever CanDelete is false.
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
