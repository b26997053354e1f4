/*
 * Edits a time registration note as a form screen. OnCreate sets the layout and then builds up the
 * activity, which calls the injected Initialize. Unless the form data was restored, Initialize
 * takes the NotesParameters left in Global.NotesParamGlobal, clears that slot and loads a resolved
 * TimeRegNotesFormData. A delete button added to the layout follows the form data's CanDelete flag
 * on each property change, and the form data's OnAfterDelete closes the screen. OnDestroy unhooks
 * and disposes what InitializeForm created.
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
using TimeTracker.Localisation;
using Android.Widget;
namespace com.weltatro.timetracker10.android.Screens
{
    /// <summary>
    /// Screen for Time Reg Notes
    /// </summary>
    [Activity(Label = "TimeRegNotes", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TimeRegNotes : FormActivity<TimeRegNotesFormData>
    {
        #region Declarations & Constructors

        #region injected services
        INavigationService _navigationService;
        IDialogService _dialogService;
        #endregion injected services


        TimeRegNotesFormData _formData;
        DeleteCommandButton _deleteButton;
        LinearLayout llDelete;
        #endregion Declarations & Constructors

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Title = TimeTracker.Localisation.Resources.FormTitleNotes;
            // The content view must be set before BuildUp, because BuildUp runs Initialize, which
            // goes on to look up llDelete in this layout.
            SetContentView(Resource.Layout.TimeRegNotesFormLayout);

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
        public async void Initialize(INavigationService navigationService)
        {
            // A form whose data was restored keeps that data and skips both the Global slot and
            // loading.
            if (!RestoredFormData)
            {
                NotesParameters parameters = Global.NotesParamGlobal;
                // The slot is cleared before awaiting, so another screen opened in the meantime
                // cannot read the same parameters. A form the system re-creates finds none and
                // closes.
                Global.NotesParamGlobal = null;
                if (parameters == null)
                {
                    Finish();
                    return;
                }
                await InitializeForm(parameters);
            }
        }

        private async Task InitializeForm(NotesParameters parameters)
        {
            _formData = Resolver.Resolve<TimeRegNotesFormData>();
            // FormData is the base class's form data; _formData keeps the typed reference for the
            // handlers and for OnDestroy.
            FormData = _formData;

            llDelete = FindViewById<LinearLayout>(Resource.Id.llDelete);
            _deleteButton = new DeleteCommandButton(this);
            llDelete.AddView(_deleteButton);
            
            // The handlers are attached before LoadAsync, so property changes raised while loading
            // already update the delete button.
            _formData.PropertyChanged += FormData_PropertyChanged;
            _formData.OnAfterDelete += FormData_OnAfterDelete;
            _deleteButton.Click += DeleteButton_Click;
            await FormData.LoadAsync(parameters);

        }


        private void FormData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUI();
        }


        private void FormData_OnAfterDelete(object sender, EventArgs e)
        {
            // Raised by the form data after a delete, so a deleted note closes its screen.
            this.Finish();
        }

        private async void DeleteButton_Click(object sender, EventArgs e)
        {
            // The screen is closed by the OnAfterDelete handler, not here.
            await _formData.DeleteAsync();
        }

        private void UpdateUI()
        {
            // Hidden is the inverse of CanDelete: a note that cannot be deleted shows no button.
            _deleteButton.Hidden = !_formData.CanDelete;
        }

        /// <summary>
        /// OnDestroy uses fields that InitializeForm sets; a form closed for want of parameters, or
        /// whose form data was restored, has none of them.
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
