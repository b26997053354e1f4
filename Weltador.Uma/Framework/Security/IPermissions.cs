namespace Weltador.Uma.Framework.Security
{
    /// <summary>
    /// The signed-in user's rights.
    /// </summary>
    public interface IPermissions
    {
    }
}
