using System.Collections.Generic;
using Weltador.Uma.UI.Controls.Input;

namespace Weltador.Uma.UI.Lists
{
    /// <summary>
    /// The items of a lookup list and the one picked.
    /// </summary>
    public class LookupListData
    {
        public LookupListData(IList<LookupItem> items)
        {
            Items = items;
        }

        public IList<LookupItem> Items { get; private set; }

        public LookupItem SelectedItem { get; set; }

        /// <summary>
        /// The picked item as a result of type T; cancelled when nothing was picked.
        /// </summary>
        public LookupResult<T> GetResult<T>()
        {
            return SelectedItem == null ? LookupResult<T>.CreateCanceled() : LookupResult<T>.Create((T)SelectedItem.Value);
        }
    }
}
