namespace Weltador.Uma.Framework.UI
{
    /// <summary>
    /// The app's UI policy: which layouts forms and lists use, and the list-layout designer.
    /// </summary>
    public interface IUiController
    {
    }
}
