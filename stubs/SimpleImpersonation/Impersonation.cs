// Stand-in for SimpleImpersonation (3.x): Impersonation.RunAsUser and LogonType as 012's scan-flow
// destinations call them. Mono on Linux has no Windows logon sessions to switch to, so the action
// runs as the current user; with LogonType.NewCredentials the library keeps the process identity
// for local access too and uses the account only for outbound network (share) access, which a
// Linux run reaches through local or mounted paths.
using System;

namespace SimpleImpersonation
{
    /// <summary>
    /// Logon kinds accepted by RunAsUser.
    /// </summary>
    public enum LogonType
    {
        /// <summary>
        /// Keeps the caller's identity locally; the credentials serve outbound network access.
        /// </summary>
        NewCredentials = 9
    }

    /// <summary>
    /// Runs code under another account.
    /// </summary>
    public static class Impersonation
    {
        /// <summary>
        /// Runs <paramref name="action"/> under <paramref name="credentials"/> with the given logon
        /// type.
        /// </summary>
        public static void RunAsUser(UserCredentials credentials, LogonType logonType, Action action)
        {
            if (credentials == null)
                throw new ArgumentNullException("credentials");
            if (action == null)
                throw new ArgumentNullException("action");

            action();
        }
    }
}
