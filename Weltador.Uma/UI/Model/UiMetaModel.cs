using System;
using Weltador.Uma.UI.Summaries;
using Weltador.Uma.Utility;

namespace Weltador.Uma.UI.Model
{
    /// <summary>
    /// A meta model over the app's display-name provider.
    /// </summary>
    public class UiMetaModel : IUiMetaModel
    {
        public UiMetaModel(IModelDisplayNameProvider displayNames)
        {
            DisplayNames = displayNames;
        }

        public IModelDisplayNameProvider DisplayNames { get; }

        /// <summary>
        /// Read from the item type's [SummaryField] properties.
        /// </summary>
        public SummaryDef GetSummaryDef(Type itemType, string layoutVariant)
        {
            return SummaryDef.FromType(itemType, layoutVariant);
        }
    }
}
