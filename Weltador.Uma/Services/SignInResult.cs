using System;

namespace Weltador.Uma.Services
{
    /// <summary>
    /// The server's answer to a sign-in or a password change.
    /// </summary>
    public class SignInResult
    {
        public bool Succeeded { get; set; }

        /// <summary>
        /// The session token for the sync calls.
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// The reason of a refusal, or the server's prompt when the password must be changed.
        /// </summary>
        public string Message { get; set; }

        public bool MustChangePassword { get; set; }

        public string EmployeeName { get; set; }

        /// <summary>
        /// The date the demo account's data is built around (demo account only).
        /// </summary>
        public DateTime? DemoDate { get; set; }
    }
}
