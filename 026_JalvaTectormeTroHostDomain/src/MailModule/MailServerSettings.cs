using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;

namespace JalvaTec.tormeTro.Host.Domain.MailModule
{
    /// <summary>
    /// Mail server settings.
    /// </summary>
    public class MailServerSettings
    {
        /// <summary>
        /// Server address.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Server port.
        /// </summary>
        public string ServerPort { get; set; }

        /// <summary>
        /// Authentication user.
        /// </summary>
        public string AuthenticationUser { get; set; }

        /// <summary>
        /// Authentication pass.
        /// </summary>
        public string AuthenticationPass { get; set; }

        /// <summary>
        /// Use SSL
        /// </summary>
        public bool UseSSL { get; set; }

        /// <summary>
        /// Origin mail.
        /// </summary>
        public string OriginMail { get; set; }

        /// <summary>
        /// Mails in copy.
        /// </summary>
        public string CopyToMails { get; set; }

        /// <summary>
        /// Gets the uncrypted password.
        /// </summary>
        /// <returns>Uncrypted password.</returns>
        public string GetUncryptedPassword()
        {
            // AuthenticationPass holds the encrypted form, and only this method returns the plain
            // password. A value that was never encrypted would go through Decrypt all the same.
            return Cryptography.Decrypt(AuthenticationPass);
        }
    }
}
