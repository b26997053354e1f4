namespace Weltador.Uma.UI.Lists
{
    /// <summary>
    /// One line of a lookup list: the text shown and the item it stands for.
    /// </summary>
    public class LookupItem
    {
        public LookupItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }

        public object Value { get; private set; }
    }
}
