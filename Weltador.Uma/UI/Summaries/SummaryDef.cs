using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// Which of an item's values the rows of a list show, for one layout variant of the item type.
    /// </summary>
    public class SummaryDef
    {
        public SummaryDef(Type itemType, string layoutVariant, IList<string> fields)
        {
            ItemType = itemType;
            LayoutVariant = layoutVariant;
            Fields = fields;
        }

        public Type ItemType { get; private set; }

        /// <summary>
        /// The layout variant, e.g. "Regular" or "Wide".
        /// </summary>
        public string LayoutVariant { get; private set; }

        /// <summary>
        /// Names of the item's properties a row shows, in order.
        /// </summary>
        public IList<string> Fields { get; private set; }

        /// <summary>
        /// The shown values of item as texts, one per field (empty for a null value).
        /// </summary>
        public IList<string> GetValues(object item)
        {
            return Fields.Select(f => Convert.ToString(item.GetType().GetProperty(f).GetValue(item)) ?? string.Empty).ToList();
        }

        /// <summary>
        /// The roaming-profile key under which the layout variant picked for itemType is kept.
        /// </summary>
        public static string GetProfileKey(Type itemType)
        {
            return "SummaryDef." + itemType.FullName;
        }

        /// <summary>
        /// The definition of a variant from the item type's [SummaryField] properties.
        /// </summary>
        public static SummaryDef FromType(Type itemType, string layoutVariant)
        {
            var fields = itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Select(p => new { p.Name, Field = p.GetCustomAttribute<SummaryFieldAttribute>() })
                .Where(p => p.Field != null && (p.Field.LayoutVariants.Length == 0 || p.Field.LayoutVariants.Contains(layoutVariant)))
                .OrderBy(p => p.Field.Order)
                .Select(p => p.Name);
            return new SummaryDef(itemType, layoutVariant, fields.ToList());
        }
    }
}
