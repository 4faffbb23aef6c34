using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.tormeTro.Common.DirectoryHelper;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Infra;
using tormeTro.Host.Infra.Framework.Ssl;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher
{
    public static class LdapSearcherUtils
    {
        /// <summary>
        /// Carrega o filtro de busca para as contas.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão com o domínio.</param>
        /// <returns>Filtro de busca completo.</returns>
        public static string GetAccountsSearchLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.ACCOUNTS_SEARCH_FILTER].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.ACCOUNTS_SEARCH_FILTER];
            }

            return domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute ? GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OBJECT_CLASS_USER].Split(';')) : GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OBJECT_CLASS_CONTAINER].Split(';'));
        }

        public static string GetAccountsSearchByOuLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OBJECT_CLASS_CONTAINER].Split(';'));
        }

        public static string GetUsersSearchLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.USERS_SEARCH_FILTER].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.USERS_SEARCH_FILTER];
            }

            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OBJECT_CLASS_USER].Split(';'));
        }

        public static string GetGroupsSearchLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.GROUPS_SEARCH_FILTER].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.GROUPS_SEARCH_FILTER];
            }

            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OBJECT_CLASS_GROUP].Split(';'));
        }

        /// <summary>
        /// Retorna o filtro de busca do searcher.
        /// </summary>
        /// <param name="objectClasses">Lista de classes de objeto de contas.</param>
        /// <returns>Filtro de busca.</returns>
        public static string GetLdapSearchFilter(string[] objectClasses)
        {
            var ldapSearchFilter = new StringBuilder();
            if (objectClasses.Length > 1)
                ldapSearchFilter.Append("(&");

            foreach (var objectClass in objectClasses)
                ldapSearchFilter.Append("(objectClass=" + objectClass + ")");

            if (objectClasses.Length > 1)
                ldapSearchFilter.Append(")");

            return ldapSearchFilter.ToString();
        }

        public static List<string> GetBasesOfSearch(DomainConnectionSettings domainConnectionSettings)
        {
            if (domainConnectionSettings.SyncSettings.BasesOfSearch == null || domainConnectionSettings.SyncSettings.BasesOfSearch.Count < 1)
            {
                domainConnectionSettings.SyncSettings.BasesOfSearch = new List<string>();
                domainConnectionSettings.SyncSettings.BasesOfSearch.Add(domainConnectionSettings.BaseDN);
            }
            return domainConnectionSettings.SyncSettings.BasesOfSearch;
        }

        /// <summary>
        /// Retorna o searcher a partir da conexão.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão.</param>
        /// <returns>Conexão carregada.</returns>
        public static ISearcher CreateSearcher(DomainConnectionSettings domainConnectionSettings)
        {
            IConnection connection = CreateConnection(domainConnectionSettings);

            try
            {
                var searcher = GetSearchSettings(new JalvaTec.tormeTro.Common.DirectoryHelper.LdapSearcher(connection), connection, domainConnectionSettings);
                searcher.CustomParameters = GetCustomParameters(domainConnectionSettings.SyncSettings, domainConnectionSettings.AdvancedParameters);
                return searcher;
            }
            catch (Exception e)
            {
                var errorMessage = e.Message;

                if (e.InnerException != null)
                    errorMessage += "\r\n\r\n" + e.InnerException.Message;

                throw new Exception(errorMessage);
            }
        }

        private static ISearcher GetSearchSettings(ISearcher ldapSearcher, IConnection connection, DomainConnectionSettings domainConnectionSettings)
        {
            ldapSearcher.Timeout = domainConnectionSettings.SearchSettings.Timeout;
            ldapSearcher.PageSize = domainConnectionSettings.SearchSettings.PageSize;
            ldapSearcher.SizeLimit = domainConnectionSettings.SearchSettings.SizeLimit;
            ldapSearcher.PageControlServerSide = domainConnectionSettings.SearchSettings.PageControlServerSide;
            ldapSearcher.SearchOptionsControlIsCritical = domainConnectionSettings.SearchSettings.SearchOptionsControlIsCritical;
            ldapSearcher.SearchOptionsControlServerSide =
                domainConnectionSettings.SearchSettings.SearchOptionsControlServerSide;
            ldapSearcher.PageControlIsCritical = domainConnectionSettings.SearchSettings.PageControlIsCritical;
            return ldapSearcher;
        }

        /// <summary>
        /// Efetua a conexão e retorna a instância utilizada.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão.</param>
        /// <returns>Conexão carregada.</returns>
        public static IConnection CreateConnection(DomainConnectionSettings domainConnectionSettings)
        {
            try
            {
                IConnection connection = null;
                switch (domainConnectionSettings.LdapConnectionType)
                {
                    case LdapConnectionType.STANDARD_CONNECTION:
                    case LdapConnectionType.SWITCH_SSL_WITHOUT_CERT:
                        {
                            connection = new JalvaTec.tormeTro.Common.DirectoryHelper.LdapConnection(domainConnectionSettings.ServerAddress, domainConnectionSettings.DomainName,
                                domainConnectionSettings.Logon, domainConnectionSettings.GetDecryptedPassword(), domainConnectionSettings.IgnoreDomain);
                            connection.AuthType = (AuthType)Enum.Parse(typeof(AuthType), domainConnectionSettings.AuthenticationType.ToString());
                            break;
                        }
                    case LdapConnectionType.SSL_WITH_SERTIFICATE:
                        {
                            var certificateCollection = ((ICertificateManager)new CertificateManager()).GetRepositoryCertificates(domainConnectionSettings.CertificateThumbPrint);
                            connection = new JalvaTec.tormeTro.Common.DirectoryHelper.LdapConnection(domainConnectionSettings.ServerAddress, domainConnectionSettings.DomainName,
                                domainConnectionSettings.Logon, domainConnectionSettings.GetDecryptedPassword(), certificateCollection, domainConnectionSettings.IgnoreDomain);
                            connection.AuthType = AuthType.External;
                            break;
                        }
                }

                connection.Port = domainConnectionSettings.Port.ToString();
                connection.Timeout = Convert.ToInt32(domainConnectionSettings.Timeout);

                connection.SessionOptions = new SessionOptions
                {
                    ProtocolVersion = Convert.ToInt32(domainConnectionSettings.LdapVersion),
                    UseSSL = domainConnectionSettings.EnableSSL,
                    // Todos os métodos de 'callback' devem ser implementados dentro da 'Infrastructure'.
                    VerifyCertificate = (connect, certificate) =>
                        domainConnectionSettings.LdapConnectionType == LdapConnectionType.SWITCH_SSL_WITHOUT_CERT
                        || new X509Certificate2(certificate).Verify()
                };

                connection.Connect();

                return connection;
            }
            catch (JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions.LdapConnectionException e)
            {
                var errorMessage = e.Message;

                if (e.InnerException != null)
                    errorMessage += "\r\n\r\n" + e.InnerException.Message;

                throw new Exception(errorMessage);
            }
        }

        private static Dictionary<JalvaTec.tormeTro.Common.DirectoryHelper.Parameters, string> GetCustomParameters(JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule.DomainSyncSettings domainSyncSettings, Dictionary<Host.Domain.DomainConnectionSettingsModule.AdvancedParameters, string> advancedParameters)
        {
            var newParameters = new Dictionary<JalvaTec.tormeTro.Common.DirectoryHelper.Parameters, string>();
            foreach (var parameter in advancedParameters)
            {
                if (string.IsNullOrWhiteSpace(parameter.Value))
                    continue;

                switch (parameter.Key)
                {
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_CONTAINER:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_CONTAINER] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_ORGANIZATIONAL_UNIT:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_ORGANIZATIONAL_UNIT] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_DOMAIN_DNS:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_DOMAIN_DNS] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_USER:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_USER] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_GROUP:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_GROUP] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_GROUP_MEMBERSHIP_ATTRIBUTE:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_GROUP_MEMBERSHIP_ATTRIBUTE] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_GROUP_MEMBERS_ATTRIBUTE:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_GROUP_MEMBERS_ATTRIBUTE] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OBJECT_CLASS_GROUP_MEMBER:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_OBJECT_CLASS_GROUP_MEMBER] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.FILTERS_FIXED_IPS:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_FILTERS_FIXED_IPS] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.FILTERS_SERVICE_ACCOUNT:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_FILTERS_SERVICE_ACCOUNT] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.DISTINGUISHED_NAME_ATTRIBUTE:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_DISTINGUISHED_NAME] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.DOMAIN_SUFFIXES:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_DOMAIN_SUFFIXES] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.ACCOUNTS_SEARCH_FILTER:
                        newParameters[Parameters.DSC_ADVANCED_PARAMS_ACCOUNTS_SEARCH_FILTER] = parameter.Value;
                        break;
                }
            }

            return newParameters;
        }
    }
}
