using System.Collections.Generic;
using Weltador.Uma.UI.Lists;

namespace Weltador.Uma.UI.Controls.Input
{
    /// <summary>
    /// What a lookup dialog shows: a title and the items to pick from.
    /// </summary>
    public class LookupRequest
    {
        public string Title { get; protected set; }

        public IList<LookupItem> Items { get; protected set; }
    }
}
