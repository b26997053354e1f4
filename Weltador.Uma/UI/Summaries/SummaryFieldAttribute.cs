using System;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// Marks a property of a list item as a value its rows show, at a place (Order) and in the
    /// given layout variants (all variants when none are given).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SummaryFieldAttribute : Attribute
    {
        public SummaryFieldAttribute(int order, params string[] layoutVariants)
        {
            Order = order;
            LayoutVariants = layoutVariants;
        }

        public int Order { get; private set; }

        public string[] LayoutVariants { get; private set; }
    }
}
