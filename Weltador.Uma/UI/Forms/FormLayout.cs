using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Weltador.Uma.Framework;
using Weltador.Uma.UI.Services;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// Shows a form: per field a label and an input bound both ways to the field's text. Text,
    /// number, date and time fields are text inputs; a pick-from-list field is a button that opens
    /// the lookup. Hidden fields are left out.
    /// </summary>
    public class FormLayout : LinearLayout
    {
        private Form _form;

        public FormLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public FormLayout(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Form Form
        {
            get { return _form; }
            set
            {
                _form = value;
                // A layout file may have set another orientation; the fields stack.
                Orientation = Orientation.Vertical;
                RemoveAllViews();
                foreach (var formField in _form?.Fields ?? new FormField[0])
                {
                    AddView(CreateFieldView(formField));
                }
            }
        }

        private View CreateFieldView(FormField field)
        {
            var line = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            line.AddView(new TextView(Context) { Text = field.Label + ":" });
            TextView input;
            if (field.Kind == FormFieldKind.Lookup)
            {
                input = new Button(Context);
                input.Click += async (sender, e) => await field.PickAsync(Resolver.Resolve<ILookupService>());
            }
            else
            {
                input = new EditText(Context) { InputType = InputTypeOf(field.Kind) };
                input.TextChanged += (sender, e) => field.Text = input.Text;
            }
            input.Hint = field.Label;
            input.Text = field.Text;
            line.AddView(input);
            line.Visibility = field.Visible ? ViewStates.Visible : ViewStates.Gone;
            field.PropertyChanged += (sender, e) =>
            {
                if (input.Text != (field.Text ?? string.Empty))
                {
                    input.Text = field.Text;
                }
                line.Visibility = field.Visible ? ViewStates.Visible : ViewStates.Gone;
            };
            return line;
        }

        private static InputTypes InputTypeOf(FormFieldKind kind)
        {
            return kind == FormFieldKind.Number ? InputTypes.ClassNumber | InputTypes.NumberFlagDecimal
                : kind == FormFieldKind.Date || kind == FormFieldKind.Time ? InputTypes.ClassDatetime : InputTypes.ClassText;
        }
    }
}
