// Stand-in for SimpleImpersonation (3.x): the account that 012's scan-flow destinations hand to
// Impersonation.RunAsUser. Accepts "user", "DOMAIN\user" or "user@domain", as the library does.
using System;

namespace SimpleImpersonation
{
    /// <summary>
    /// The account (domain, user name and password) to impersonate.
    /// </summary>
    public sealed class UserCredentials
    {
        internal readonly string Domain;
        internal readonly string Username;
        internal readonly string Password;

        public UserCredentials(string username, string password)
        {
            if (string.IsNullOrWhiteSpace(username))
                throw new ArgumentException("Username cannot be empty or consist solely of whitespace characters.", "username");
            if (password == null)
                throw new ArgumentNullException("password");

            int slash = username.IndexOf('\\');
            int at = username.IndexOf('@');
            if (slash >= 0)
            {
                Domain = username.Substring(0, slash);
                Username = username.Substring(slash + 1);
            }
            else if (at >= 0)
            {
                Username = username.Substring(0, at);
                Domain = username.Substring(at + 1);
            }
            else
            {
                Username = username;
            }
            Password = password;
        }
    }
}
