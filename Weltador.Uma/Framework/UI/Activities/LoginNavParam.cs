namespace Weltador.Uma.Framework.UI.Activities
{
    /// <summary>
    /// The navigation parameter of the Login screen: why the user was logged out, if known.
    /// </summary>
    public class LoginNavParam
    {
        /// <summary>
        /// The reason shown on the Login screen; null shows none.
        /// </summary>
        public string LogoutReason { get; private set; }

        public static LoginNavParam FromLogoutReason(string reason)
        {
            return new LoginNavParam { LogoutReason = reason };
        }
    }
}
