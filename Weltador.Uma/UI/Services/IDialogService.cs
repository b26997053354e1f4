namespace Weltador.Uma.UI.Services
{
    /// <summary>
    /// Shows dialogs over the current activity; Weltador.Uma.UI.Dialogs.DialogService is the implementation.
    /// </summary>
    public interface IDialogService
    {
    }
}
