namespace Weltador.Uma.Framework.UI.Dialogs
{
    /// <summary>
    /// How the change-password dialog ended: Changed when the server accepted the new password.
    /// </summary>
    public class ChangePasswordDialogResult
    {
        public ChangePasswordDialogResult(bool changed)
        {
            Changed = changed;
        }

        public bool Changed { get; }
    }
}
