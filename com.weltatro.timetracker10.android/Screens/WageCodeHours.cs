/*
 * Edits the hours of one wage code line as a form screen. OnCreate sets the layout and builds up
 * the activity, which runs the injected Initialize. Unless the form data was restored, that takes
 * the WageCodeHoursParameters from Global.WageCodeHoursParamGlobal, loads a resolved
 * WageCodeHoursFormData and clears the slot afterwards; OnNavigateTo loads the form the same way
 * from a navigation parameter. A delete button tracks CanDelete, a delete reported by the form
 * data closes the screen, and OnDestroy unhooks and disposes what InitializeForm made.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using com.weltatro.timetracker10.android.Controls.DeleteButton;
using Weltador.Uma.Framework;
using Weltador.Uma.UI;
using Weltador.Uma.UI.Forms;
using Weltador.Uma.UI.Services;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using TimeTracker.Core;
using TimeTracker.Core.Forms;
using TimeTracker.Core.Parameters;
using Android.Widget;
using TimeTracker.Localisation;

namespace com.weltatro.timetracker10.android.Screens
{
    /// <summary>
    /// Screen for Wage Code Hours
    /// </summary>
    [Activity(Label = "WageCodeHours", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WageCodeHours : FormActivity<WageCodeHoursFormData>
    {
        #region Declarations & Constructors
        #region injected services
        INavigationService _navigationService;
        #endregion injected services

        WageCodeHoursFormData _formData;
        FormLayout _formLayout;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;
        #endregion Declarations & Constructors

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before BuildUp, since Initialize calls InitializeForm, which looks up llDelete
            // in this layout.
            SetContentView(Resource.Layout.WageCodeHoursFormLayout);
            Title = TimeTracker.Localisation.Resources.EnterHours;
            // Resolver will construct the view's layout and fill in the dependencies according to the attribute
            Resolver.BuildUp(this);
            GoBackOnCancel = true;
            GoBackOnSave = true;
        }

        public override bool ShowNavigationMenu
        {
            get
            {
                return false;
            }
        }


        [InjectionMethod]
        public async void Initialize(INavigationService  navigationService)
        {
            _navigationService = navigationService;
            // Restored form data is kept as it is; only a new form reads the Global slot.
            if (!RestoredFormData)
            {
                // A form the system re-creates finds no parameters and closes.
                if (Global.WageCodeHoursParamGlobal == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm(Global.WageCodeHoursParamGlobal);
                // The slot is cleared only after loading completes, whereas TimeRegNotes clears
                // its slot before awaiting.
                Global.WageCodeHoursParamGlobal = null;
            }
            
        }

        public async void OnNavigateTo(object navParam)
        {
            // The cast accepts WageCodeHoursParameters or null; a parameter of any other type
            // throws InvalidCastException.
            await InitializeForm((WageCodeHoursParameters)navParam);
        }
        

        private async Task InitializeForm(WageCodeHoursParameters parameters)
        {
            _formData = Resolver.Resolve<WageCodeHoursFormData>();
            FormData = _formData;
            _formLayout = new FormLayout(this);

            llDelete = FindViewById<LinearLayout>(Resource.Id.llDelete);
            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);

            // The form layout is given the form data's Form before loading starts.
            _formLayout.Form = _formData.Form;
            _formData.PropertyChanged += FormData_PropertyChanged;
            _formData.OnAfterDelete += FormData_OnAfterDelete;
            // All three handlers are attached before LoadAsync, so changes made during loading
            // already reach UpdateUI.
            _deleteButton.Click += DeleteButton_Click;
            await FormData.LoadAsync(parameters);

        }


        private void FormData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUI();
        }


        private void FormData_OnAfterDelete(object sender, EventArgs e)
        {
            // Raised by the form data after a delete, so a deleted line closes its screen.
            this.Finish();
        }

        private async void DeleteButton_Click(object sender, EventArgs e)
        {
            await _formData.DeleteAsync();
        }

        private void UpdateUI()
        {
            // Hidden is the inverse of CanDelete: a line that cannot be deleted shows no button.
            _deleteButton.Hidden = !_formData.CanDelete;
        }


        /// <summary>
        /// The handlers are detached before disposal so that no late event reaches disposed
        /// objects. A form closed for want of parameters never ran InitializeForm and has none.
        /// </summary>
        protected override void OnDestroy()
        {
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
