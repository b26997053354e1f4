namespace Weltador.Uma.Framework.Security
{
    /// <summary>
    /// Permissions of an app without access rules: everything is allowed.
    /// </summary>
    public class AllowAllPermissions : IPermissions
    {
        public bool IsAllowed(string permission)
        {
            return true;
        }
    }
}
