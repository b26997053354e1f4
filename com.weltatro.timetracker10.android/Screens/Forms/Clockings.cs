/*
 * Runs the clocking form as a portrait activity with no navigation menu, where saving or
 * cancelling goes back. OnCreate sets a default edit title and the layout, then builds up the
 * activity so the injection method Initialize runs; unless form data was restored, it takes the
 * clocking parameters from a global and passes them to InitializeForm. InitializeForm resolves the
 * form data, hosts a delete button, sets the title from the clocking type and loads the
 * parameters. Property changes keep the button's visibility in step with CanDelete, the
 * after-delete event closes the screen, and OnDestroy unhooks and disposes.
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
    [Activity(Label = "Clockings", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Clockings : FormActivity<ClockingFormData>
    {
        private INavigationService _navigationService;
        ClockingFormData _formData;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This title stands until SetFormIdentity replaces it, and it stays for a clocking
            // type the switch does not list.
            Title = TimeTracker.Localisation.Resources.ClockingsEdit;

            //Set the layout
            this.SetContentView(Resource.Layout.ClockingsFormActivity);
            // BuildUp calls Initialize, whose InitializeForm uses FindViewById before any await,
            // so it must come after SetContentView.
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
            // Parameters are read once from the global and cleared, so the form can load them only
            // once; a form the system re-creates finds none and closes.
            if (!RestoredFormData)
            {
                var parameters = Global.ClockingParamGlobal;
                Global.ClockingParamGlobal = null;
                if (parameters == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm(parameters);
            }
        }

        /// <summary>
        /// Maps the clocking type to a localised title, e.g. ClockLunch gives ClockingsLunch; the
        /// default case returns and leaves the current title.
        /// </summary>
        private void SetFormIdentity(ClockingParameters parameters)
        {
            switch (parameters.Type)
            {
                case ClockingParameters.ClockingType.ClockIn:
                    this.Title = TimeTracker.Localisation.Resources.ClockingsIn;
                    break;
                case ClockingParameters.ClockingType.ClockOut:
                    this.Title = TimeTracker.Localisation.Resources.ClockingsOut;
                    break;
                case ClockingParameters.ClockingType.ClockLunch:
                    this.Title = TimeTracker.Localisation.Resources.ClockingsLunch;
                    break;
                case ClockingParameters.ClockingType.Absence:
                    this.Title = TimeTracker.Localisation.Resources.ClockingsAbsence;
                    break;
                case ClockingParameters.ClockingType.EditClockingIntervals:
                    this.Title = TimeTracker.Localisation.Resources.ClockingsEdit;
                    break;
                default:
                    return;
            }
        }

        private async Task InitializeForm(ClockingParameters parameters)
        {
            // A fresh form data object is resolved on each call and also set as the base
            // activity's FormData.
            _formData = Weltador.Uma.Framework.Resolver.Resolve<ClockingFormData>();
            base.FormData = _formData;

            // The delete button goes into the container with id CalendarEventDeleteButton, which
            // the clockings layout has to contain.
            llDelete = FindViewById<LinearLayout>(Resource.Id.CalendarEventDeleteButton);

            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);

            // Subscribing before the load lets changes raised during LoadAsync already show or
            // hide the delete button.
            _formData.PropertyChanged += FormData_PropertyChanged;
            _formData.OnAfterDelete += FormData_OnAfterDelete;
            _deleteButton.Click += DeleteButton_Click;

            // The title is chosen from the parameters before loading, so it is in place while the
            // data loads.
            SetFormIdentity(parameters);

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
            // Closing after a delete is the OnAfterDelete handler's job, not this one's.
            await _formData.DeleteAsync();
        }

        private void UpdateUI()
        {
            // The button is hidden exactly when the form data reports CanDelete as false.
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
