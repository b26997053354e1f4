namespace Weltador.Uma.UI.Forms
{
    /// <summary>
    /// How a form field is entered: typed text, a number, a date, a time of day, or picked from a list.
    /// </summary>
    public enum FormFieldKind
    {
        Text,
        Number,
        Date,
        Time,
        Lookup
    }
}
