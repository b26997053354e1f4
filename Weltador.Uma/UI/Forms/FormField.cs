using System;
using System.Globalization;
using System.Threading.Tasks;
using Weltador.Uma.UI.Observables;
using Weltador.Uma.UI.Services;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// One field of a form: its label, kind, value and the text shown for it. Typed text is parsed
    /// into the value (string, double?, DateTime? or TimeSpan?) and a value is formatted into text;
    /// text that does not parse leaves the value empty.
    /// </summary>
    public class FormField : ObservableBase
    {
        private const string DateFormat = "yyyy-MM-dd";
        private const string TimeFormat = "hh\\:mm";

        private object _value;
        private string _text;
        private bool _visible = true;

        public FormField(string name, string label, FormFieldKind kind, bool required)
        {
            Name = name;
            Label = label;
            Kind = kind;
            Required = required;
        }

        public string Name { get; private set; }

        public string Label { get; private set; }

        public FormFieldKind Kind { get; private set; }

        public bool Required { get; set; }

        public bool IsEmpty => Value == null || (Value is string text && string.IsNullOrWhiteSpace(text));

        public bool Visible
        {
            get { return _visible; }
            set { SetProperty(ref _visible, value, nameof(Visible)); }
        }

        /// <summary>
        /// The value; setting it also sets the text, except for a pick-from-list field, whose text is
        /// the picked item's display text.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                if (SetProperty(ref _value, value, nameof(Value)) && Kind != FormFieldKind.Lookup)
                {
                    SetProperty(ref _text, Format(value), nameof(Text));
                }
            }
        }

        /// <summary>
        /// The text shown; setting it parses the value (not for a pick-from-list field).
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                if (SetProperty(ref _text, value, nameof(Text)) && Kind != FormFieldKind.Lookup)
                {
                    SetProperty(ref _value, Parse(value), nameof(Value));
                }
            }
        }

        /// <summary>
        /// Opens the list of a pick-from-list field; other fields have none.
        /// </summary>
        public virtual Task PickAsync(ILookupService lookupService)
        {
            return Task.CompletedTask;
        }

        private string Format(object value)
        {
            switch (value)
            {
                case DateTime date:
                    return date.ToString(DateFormat, CultureInfo.InvariantCulture);
                case TimeSpan time:
                    return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
                case double number:
                    return number.ToString(CultureInfo.InvariantCulture);
                default:
                    return value?.ToString();
            }
        }

        private object Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return Kind == FormFieldKind.Text ? text : null;
            }
            switch (Kind)
            {
                case FormFieldKind.Number:
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : (double?)null;
                case FormFieldKind.Date:
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date.Date : (DateTime?)null;
                case FormFieldKind.Time:
                    return TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time) ? time : (TimeSpan?)null;
                default:
                    return text;
            }
        }
    }
}
