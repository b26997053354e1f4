using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Weltador.Uma.UI.Summaries
{
    /// <summary>
    /// Gives the summary definition a list of some item type shows, and lets the user pick another
    /// layout variant of it in the list designer.
    /// </summary>
    public interface ISummaryDefController
    {
        /// <summary>
        /// The definition rows of itemType show now: the variant kept in the roaming profile, else
        /// the one for the current orientation.
        /// </summary>
        SummaryDef GetSummaryDef(Type itemType);

        /// <summary>
        /// Opens the designer with the variants of itemType; true when one was picked (and kept),
        /// false when the designer was cancelled.
        /// </summary>
        Task<bool> DesignSummaryDef(Type itemType, IEnumerable<object> exampleItems);
    }
}
