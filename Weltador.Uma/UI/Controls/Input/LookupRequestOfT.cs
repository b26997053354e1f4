using System;
using System.Collections.Generic;
using System.Linq;
using Weltador.Uma.UI.Lists;

namespace Weltador.Uma.UI.Controls.Input
{
    /// <summary>
    /// A lookup over items of type T; each item is shown with the text the caller gives for it.
    /// </summary>
    public class LookupRequest<T> : LookupRequest
    {
        public LookupRequest(string title, IEnumerable<T> items, Func<T, string> itemText)
        {
            Title = title;
            Items = items.Select(item => new LookupItem(itemText(item), item)).ToList();
        }
    }
}
