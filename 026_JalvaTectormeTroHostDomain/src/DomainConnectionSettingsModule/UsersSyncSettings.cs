using System.Text;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    /// <summary>
    /// Flags for which user attributes are imported during sync; every flag defaults to false.
    /// </summary>
    public class UsersSyncSettings
    {
        #region // Nova Versão 3.0 //

        /// <summary>
        /// Sincronização de Usuários habilitada.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Importar PIN do LDAP.
        /// </summary>
        public bool IncludePIN { get; set; }

        /// <summary>
        /// Importar Pin Seguro do LDAP.
        /// </summary>
        public bool IncludeSecurePIN { get; set; }

        /// <summary>
        /// Importar Identificador físico do LDAP.
        /// </summary>
        public bool IncludePhysicalIdentifier { get; set; }

        /// <summary>
        /// Importar E-mail do LDAP.
        /// </summary>
        public bool IncludeEmail { get; set; }

        /// <summary>
        /// Builds a status-log block with one CRLF-terminated line per flag, in declaration order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strUsersInfoToStatusLog = new StringBuilder();
            strUsersInfoToStatusLog.AppendFormat("UsersSync Enabled: {0}\r\n", this.Enabled);
            strUsersInfoToStatusLog.AppendFormat("IncludePIN: {0}\r\n", this.IncludePIN);
            strUsersInfoToStatusLog.AppendFormat("IncludeSecurePIN: {0}\r\n", this.IncludeSecurePIN);
            strUsersInfoToStatusLog.AppendFormat("IncludePhysicalIdentifier: {0}\r\n", this.IncludePhysicalIdentifier);
            strUsersInfoToStatusLog.AppendFormat("IncludeEmail: {0}\r\n", this.IncludeEmail);
            return strUsersInfoToStatusLog.ToString();
        }

        #endregion
    }
}
