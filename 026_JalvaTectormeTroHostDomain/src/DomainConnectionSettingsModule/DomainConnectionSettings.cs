using Newtonsoft.Json;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule
{
    /// <summary>
    /// Directory-server connection settings for one domain, with the password kept only in
    /// encrypted form and the nested search and sync settings persisted as JSON text.
    /// </summary>
    public class DomainConnectionSettings
    {
        #region // Nova Versão 3.0 //

        /// <summary>
        /// Zero means unset; the Port getter turns it into 389.
        /// </summary>
        private int _port;

        /// <summary>
        /// Zero means unset; the Timeout getter turns it into 60.
        /// </summary>
        private int _timeout;

        public int DomainConnectionSettingsID { get; set; }

        /// <summary>
        /// Identificador do Domínio.
        /// </summary>
        public string DomainName { get; set; }
        
        /// <summary>
        /// Endereco do Domínio.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Porta 389 de comunicação LDAP.
        /// </summary>
        public int Port
        {
            get
            {
                // A stored 0 reads back as 389, so a port of 0 can never be returned; any other
                // value, negative included, passes through unchanged.
                if (_port == 0)
                    return 389;
                else
                    return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Habilitar SSL.
        /// </summary>
        public bool EnableSSL { get; set; }

        /// <summary>
        /// LDAP verifica o certificado e cancela a conexão se inválido.
        /// </summary>
        public bool ValidateCertificate { get; set; }
        
        /// <summary>
        /// Versão LDAP.
        /// </summary>
        public int LdapVersion { get; set; }

        /// <summary>
        /// Tipo de autenticação.
        /// </summary>
        public AuthType AuthenticationType { get; set; }

        /// <summary>
        /// Tipo de connexão de rede.
        /// </summary>
        public LdapConnectionType LdapConnectionType { get; set; }

        /// <summary>
        /// Tempo-limite da conexão.
        /// </summary>
        public int Timeout
        {
            get
            {
                // A stored 0 reads back as 60, so the timeout can never be read as zero.
                if (_timeout == 0)
                    return 60;
                else
                    return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        /// <summary>
        /// Logon de usuário ou DN utilizado para acesso no LDAP.
        /// </summary>
        public string Logon { get; set; }

        /// <summary>
        /// Holds the ciphertext from Cryptography.Encrypt; set it only with SetPassword or a value
        /// that Cryptography.Decrypt can read back.
        /// </summary>
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Returns an empty string for a null or empty ciphertext instead of calling Decrypt, so a
        /// settings object without a password reads as "".
        /// </summary>
        public string GetDecryptedPassword()
        {
            if (!string.IsNullOrEmpty(EncryptedPassword))
            {
                return Cryptography.Decrypt(EncryptedPassword);
            }
            else return string.Empty;
        }

        public void SetPassword(string password)
        {
            // Whatever Encrypt returns is stored as given, so the constructor's password, null
            // included, is passed straight to Encrypt.
            EncryptedPassword = Cryptography.Encrypt(password);
        }

        /// <summary>
        /// Ignorar a identificação do Domínio no Logon.
        /// </summary>
        public bool IgnoreDomain { get; set; }

        /// <summary>
        /// Identificador de objeto, unidade organizacional ou domínio a partir do qual será feita a pesquisa
        /// de usuários e grupos.
        /// </summary>
        public string BaseDN { get; set; }

        /// <summary>
        /// Parâmetros avançados de conexão com servidor LDAP.
        /// </summary>
        public Dictionary<AdvancedParameters, string> AdvancedParameters { get; set; }
        
        /// <summary>
        /// Storage view of AdvancedParameters as JSON; setting it replaces the whole dictionary,
        /// and any key missing from the JSON is then missing from the dictionary.
        /// </summary>
        public string AdvancedParametersSerialized
        {
            get => JsonHelper.Serialize(this.AdvancedParameters);
            set => this.AdvancedParameters = JsonHelper.Deserialize<Dictionary<AdvancedParameters, string>>(value);
        }

        /// <summary>
        /// Propriedade de configuração de sincronização LDAP.
        /// </summary>
        public DomainSyncSettings SyncSettings { get; set; }

        /// <summary>
        /// Storage view of SyncSettings as JSON; setting it replaces the whole object built by the
        /// constructor.
        /// </summary>
        public string SyncSettingsSerialized
        {
            get => JsonHelper.Serialize(this.SyncSettings);
            set => this.SyncSettings = JsonHelper.Deserialize<DomainSyncSettings>(value);
        }

        /// <summary>
        /// Propriedade de configuração de pesquisa LDAP.
        /// </summary>
        public SearchSettings SearchSettings { get; set; }

        /// <summary>
        /// Storage view of SearchSettings as JSON; setting it replaces the whole object, and
        /// ToString relies on it being non-null.
        /// </summary>
        public string SearchSettingsSerialized
        {
            get => JsonHelper.Serialize(this.SearchSettings);
            set => this.SearchSettings = JsonHelper.Deserialize<SearchSettings>(value);
        }

        /// <summary>
        /// Configuração de Autenticação Integrada com provedor LDAP.
        /// </summary>
        public bool IntegratedAuthenticationEnabled { get; set; }

        /// <summary>
        /// Utilizar DN ao invés do nome de usuário na autenticação.
        /// </summary>
        public bool UseDnOnAuthentication { get; set; }

        /// <summary>
        /// Identifica o certificado utilizado apenas se há autenticação externa ao LDAP.
        /// </summary>
        public string CertificateThumbPrint { get; set; }

        /// <summary>
        /// Construtor da classe adicionando as informações mais importantes nos parametros de entrada.
        /// </summary>
        /// <param name="domainName">Identificador do Domínio</param>
        /// <param name="serverAddress">Endereco do Domínio</param>
        /// <param name="logon">Logon de Acesso</param>
        /// <param name="password">Senha de Acesso</param>
        public DomainConnectionSettings(string domainName, string serverAddress, string logon, string password) : this()
        {
            // Runs after the default constructor, so the defaults it sets are already in place.
            DomainName = domainName;
            ServerAddress = serverAddress;
            Logon = logon;
            // Goes through SetPassword so only the ciphertext is stored.
            SetPassword(password);
        }
        
        /// <summary>
        /// Construtor padrão da classe.
        /// </summary>
        public DomainConnectionSettings()
        {
            // Every instance starts with the full default attribute map, so lookups by key do not
            // fail until a deserialized dictionary replaces it.
            this.AdvancedParameters = GetDefaultParameters();
            this.SyncSettings = new DomainSyncSettings();
            this.SearchSettings = new SearchSettings();
            LdapVersion = 3;
            // Writes the field directly; the Port getter would give 389 for 0 anyway.
            _port = 389;
        }

        /// <summary>
        /// Obtém os parâmetros padrão. Usado para inicialização e também para pesquisas quando o campo custom estiver vazio.
        /// </summary>
        public static Dictionary<AdvancedParameters, string> GetDefaultParameters() =>
            new Dictionary<AdvancedParameters, string>()
            {
                { DomainConnectionSettingsModule.AdvancedParameters.Logon, "sAMAccountName"},
                { DomainConnectionSettingsModule.AdvancedParameters.Email, "mail"},
                { DomainConnectionSettingsModule.AdvancedParameters.FullName, "name"},
                { DomainConnectionSettingsModule.AdvancedParameters.OrganizationalUnitName, "ou"},
                { DomainConnectionSettingsModule.AdvancedParameters.OrganizationalUnitObjectClass, "organizationalUnit"},
                { DomainConnectionSettingsModule.AdvancedParameters.UserObjectClass, "user"},
                { DomainConnectionSettingsModule.AdvancedParameters.AccountName, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.GroupName, "cn"},
                { DomainConnectionSettingsModule.AdvancedParameters.GroupObjectClass, "group"},
                { DomainConnectionSettingsModule.AdvancedParameters.UserGroupMemberships, "memberof"},
                { DomainConnectionSettingsModule.AdvancedParameters.PhysicalIdentifier, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.PIN, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.SecurePIN, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.AccountCode, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.AccountsSearchFilter, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.UsersSearchFilter, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.GroupsSearchFilter, ""},
                { DomainConnectionSettingsModule.AdvancedParameters.ScanDirectory, ""}
            };

        /// <summary>
        /// Valida os campos que são obrigatorios
        /// </summary>
        public void Validate()
        {
            // Missing names are gathered as "name, " pieces so that all of them are reported in
            // one exception.
            string missingFields = string.Empty;

            if (string.IsNullOrWhiteSpace(this.DomainName))
                missingFields += "domainName, ";
            if (string.IsNullOrWhiteSpace(this.ServerAddress))
                missingFields += "serverAddress, ";
            // External authentication needs a certificate thumbprint in place of a logon; every
            // other type needs a logon.
            if (this.AuthenticationType == AuthType.External)
            {
                if (string.IsNullOrWhiteSpace(this.CertificateThumbPrint))
                    missingFields += "Certificate, ";
            }
            else if (string.IsNullOrWhiteSpace(this.Logon))
            {
                missingFields += "logon, ";
            }
            if (string.IsNullOrWhiteSpace(this.BaseDN))
                missingFields += "BaseDN, ";

            if (!string.IsNullOrWhiteSpace(missingFields))
            {
                // Drops the trailing ", "; for example, "domainName, BaseDN, " becomes
                // "domainName, BaseDN".
                missingFields = missingFields.Substring(0, missingFields.Length - 2);
                throw new ArgumentException(missingFields);
            }
        }

        /// <summary>
        /// Obtém uma visão geral dos campos configurados no objeto.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strDomainInfoToStatusLog = new StringBuilder();
            strDomainInfoToStatusLog.AppendFormat("Domínio: {0}\r\n", this.DomainName);
            strDomainInfoToStatusLog.AppendFormat("Endereço: {0}\r\n", this.ServerAddress);
            strDomainInfoToStatusLog.AppendFormat("Porta: {0}\r\n", this.Port);
            strDomainInfoToStatusLog.AppendFormat("BaseDN: {0}\r\n", this.BaseDN);
            strDomainInfoToStatusLog.AppendFormat("Tipo de autenticação: {0}\r\n", this.AuthenticationType);
            strDomainInfoToStatusLog.AppendFormat("Logon: {0}\r\n", this.Logon);
            strDomainInfoToStatusLog.AppendFormat("Ignorar domínio: {0}\r\n", this.IgnoreDomain);
            strDomainInfoToStatusLog.AppendFormat("Versão LDAP: {0}\r\n", this.LdapVersion);
            strDomainInfoToStatusLog.AppendFormat("Timeout: {0}\r\n", this.Timeout);
            strDomainInfoToStatusLog.AppendFormat("SSL habilitado: {0}\r\n", this.EnableSSL);
            strDomainInfoToStatusLog.AppendFormat("Validar certificado: {0}\r\n", this.ValidateCertificate);
            // The search settings text is passed as a format string, so a brace in it makes
            // AppendFormat throw; a null SearchSettings throws as well.
            strDomainInfoToStatusLog.AppendFormat(this.SearchSettings.ToString());

            return strDomainInfoToStatusLog.ToString();
        }

        #endregion
    }
}
