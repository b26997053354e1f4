using Android.OS;
using Android.Views;
using Android.Widget;
using Weltador.Uma.UI.Controls;
using UmaStrings = Weltador.Uma.UI.Properties.Resources;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// Base of a form screen over form data of type TFormData: the FormLayout in the screen's
    /// layout shows the data's form, and the action bar has Save and Cancel. A save with a required
    /// field empty is refused with a message; after a save or a cancel the screen goes back when
    /// GoBackOnSave or GoBackOnCancel says so.
    /// </summary>
    public class FormActivity<TFormData> : UmaActivity where TFormData : FormDataBase
    {
        private View _content;
        private TFormData _formData;

        public bool GoBackOnSave { get; set; }

        public bool GoBackOnCancel { get; set; }

        /// <summary>
        /// True when the form data came back from saved state. This host never re-creates an
        /// activity from saved state, so the data is always loaded anew.
        /// </summary>
        public bool RestoredFormData { get; private set; }

        /// <summary>
        /// The form data; setting it shows its form in the screen's FormLayout.
        /// </summary>
        public TFormData FormData
        {
            get { return _formData; }
            set
            {
                _formData = value;
                Bind();
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AddActionMenuItem(new ActionMenuItem(UmaStrings.Save, null) { ShowAsAction = ShowAsAction.Always, Order = 1, OnSelected = (item, menuItem) => Save() });
            AddActionMenuItem(new ActionMenuItem(UmaStrings.Cancel, null) { ShowAsAction = ShowAsAction.Always, Order = 2, OnSelected = (item, menuItem) => Cancel() });
        }

        public override void SetContentView(View view)
        {
            _content = view;
            base.SetContentView(view);
            Bind();
        }

        private void Bind()
        {
            var layout = FindFormLayout(_content);
            if (layout != null && _formData != null)
            {
                layout.Form = _formData.Form;
            }
        }

        private static FormLayout FindFormLayout(View view)
        {
            if (view is FormLayout layout)
            {
                return layout;
            }
            for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
            {
                var found = FindFormLayout(group.GetChildAt(i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private async void Save()
        {
            if (!await _formData.SaveAsync())
            {
                Toast.MakeText(this, _formData.ValidationMessage, ToastLength.Long).Show();
            }
            else if (GoBackOnSave)
            {
                Finish();
            }
        }

        private void Cancel()
        {
            if (GoBackOnCancel)
            {
                Finish();
            }
        }
    }
}
