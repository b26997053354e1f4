using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Weltador.Uma.UI.Controls.Input;
using Weltador.Uma.UI.Services;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// A field picked from a list of T: the value is the picked item's key, the text its display
    /// text. A cancelled pick leaves both as they were.
    /// </summary>
    public class LookupFormField<T> : FormField
    {
        private readonly Func<IEnumerable<T>> _items;
        private readonly Func<T, string> _key;
        private readonly Func<T, string> _itemText;

        public LookupFormField(string name, string label, bool required, Func<IEnumerable<T>> items, Func<T, string> key, Func<T, string> itemText)
            : base(name, label, FormFieldKind.Lookup, required)
        {
            _items = items;
            _key = key;
            _itemText = itemText;
        }

        /// <summary>
        /// The item picked in this form, or default when none was picked yet.
        /// </summary>
        public T SelectedItem { get; private set; }

        public override async Task PickAsync(ILookupService lookupService)
        {
            var result = await lookupService.OpenLookup(new LookupRequest<T>(Label, _items(), _itemText));
            if (!result.IsCanceled)
            {
                SelectedItem = result.SelectedItem;
                Text = _itemText(result.SelectedItem);
                Value = _key(result.SelectedItem);
            }
        }

        /// <summary>
        /// Shows a stored key with its display text.
        /// </summary>
        public void SetValue(string key, string text)
        {
            Value = key;
            Text = text;
        }
    }
}
