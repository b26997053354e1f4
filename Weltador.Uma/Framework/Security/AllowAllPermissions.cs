namespace Weltador.Uma.Framework.Security
{
    /// <summary>
    /// Permissions of an app without access rules: everything is allowed.
    /// </summary>
    public class AllowAllPermissions : IPermissions
    {
    }
}
