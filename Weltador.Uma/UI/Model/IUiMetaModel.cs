using System;
using Weltador.Uma.UI.Summaries;
using Weltador.Uma.Utility;

namespace Weltador.Uma.UI.Model
{
    /// <summary>
    /// What the UI knows about the app's data model: the display names of its types, fields and values.
    /// </summary>
    public interface IUiMetaModel
    {
        IModelDisplayNameProvider DisplayNames { get; }

        /// <summary>
        /// Which values the rows of a list of itemType show in a layout variant.
        /// </summary>
        SummaryDef GetSummaryDef(Type itemType, string layoutVariant);
    }
}
