using System;
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.Utility;

namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// The fields of a form over one row type. Labels are the display names of the row's fields.
    /// </summary>
    public class Form
    {
        private readonly Type _rowType;
        private readonly IModelDisplayNameProvider _displayNames;
        private readonly List<FormField> _fields = new List<FormField>();

        public Form(Type rowType, IModelDisplayNameProvider displayNames)
        {
            _rowType = rowType;
            _displayNames = displayNames;
        }

        public IReadOnlyList<FormField> Fields => _fields;

        public FormField this[string name] => _fields.First(f => f.Name == name);

        /// <summary>
        /// Text of the message that lists the required fields left empty.
        /// </summary>
        public string RequiredText { get; set; }

        /// <summary>
        /// Display name of a field of the row type; the field name when it has none.
        /// </summary>
        public string GetLabel(string name)
        {
            return _displayNames.TryGetEntityAttributeDisplayName(_rowType, name, out var label) ? label : name;
        }

        public FormField Add(string name, FormFieldKind kind, bool required = false)
        {
            return Add(new FormField(name, GetLabel(name), kind, required));
        }

        public FormField Add(FormField field)
        {
            _fields.Add(field);
            return field;
        }

        /// <summary>
        /// Null when every visible required field is filled; otherwise the message naming the empty ones.
        /// </summary>
        public string Validate()
        {
            var empty = _fields.Where(f => f.Visible && f.Required && f.IsEmpty).Select(f => f.Label).ToList();
            return empty.Count == 0 ? null : RequiredText + ": " + string.Join(", ", empty);
        }
    }
}
