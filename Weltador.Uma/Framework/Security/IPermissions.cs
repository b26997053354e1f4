namespace Weltador.Uma.Framework.Security
{
    /// <summary>
    /// The signed-in user's rights.
    /// </summary>
    public interface IPermissions
    {
        /// <summary>
        /// True when the user may do the named action.
        /// </summary>
        bool IsAllowed(string permission);
    }
}
