namespace Weltador.Uma.UI.Controls.Input
{
    /// <summary>
    /// The outcome of a lookup: the picked item, or cancelled.
    /// </summary>
    public class LookupResult<T>
    {
        public bool IsCanceled { get; private set; }

        public T SelectedItem { get; private set; }

        public static LookupResult<T> Create(T selectedItem)
        {
            return new LookupResult<T> { SelectedItem = selectedItem };
        }

        public static LookupResult<T> CreateCanceled()
        {
            return new LookupResult<T> { IsCanceled = true };
        }
    }
}
