using System.Text;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    /// <summary>
    /// Sync settings for accounts.
    /// </summary>
    public class AccountsSyncSettings
    {
        /// <summary>
        /// Instantiate a new AccountsSyncSettings.
        /// </summary>
        public AccountsSyncSettings()
        {
            // Account codes come from the organizational unit by default. IsFromUserAttribute
            // starts false, and nothing here stops both flags from being true at once.
            IsFromOrganizationalUnit = true;
        }

        /// <summary>
        /// Indicates if synch is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Indicates if account code is from organizational unit.
        /// </summary>
        public bool IsFromOrganizationalUnit { get; set; }

        /// <summary>
        /// Indicates if account code is from user attribute.
        /// </summary>
        public bool IsFromUserAttribute { get; set; }

        /// <summary>
        /// Indicates if users without account have to be included.
        /// </summary>
        public bool IncludeUsersWithoutAccount { get; set; }

        /// <summary>
        /// Indicates if account code has to be included.
        /// </summary>
        public bool IncludeAccountCode { get; set; }

        /// <summary>
        /// Indicates if user and printers syncs have to keep the historic of previous unlinked accounts.
        /// </summary>
        public bool KeepHistoric { get; set; }

        /// <summary>
        /// Gets object as a string.
        /// </summary>
        /// <returns>Object as a string.</returns>
        public override string ToString()
        {
            // Each line is written as "Name: value", ending in CRLF, giving text suited to
            // logging; the first line is labelled "AccountsSync Enabled" so it can be picked out
            // among other settings.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("AccountsSync Enabled: {0}\r\n", Enabled);
            sb.AppendFormat("IsFromOrganizationalUnit: {0}\r\n", IsFromOrganizationalUnit);
            sb.AppendFormat("IsFromUserAttribute: {0}\r\n", IsFromUserAttribute);
            sb.AppendFormat("IncludeUsersWithoutAccount: {0}\r\n", IncludeUsersWithoutAccount);
            sb.AppendFormat("IncludeAccountCode: {0}\r\n", IncludeAccountCode);
            sb.AppendFormat("KeepHistoric: {0}\r\n", KeepHistoric);

            return sb.ToString();
        }
    }
}
