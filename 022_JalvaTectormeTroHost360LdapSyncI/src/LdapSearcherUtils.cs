/*
 * Builds the LDAP pieces shared by the account, group and user searches from one
 * DomainConnectionSettings: search filters, the list of base DNs, an authenticated connection and
 * a configured searcher. CreateSearcher first opens the connection through CreateConnection, then
 * copies paging and control settings and a translated custom-parameter map onto a new
 * DirectoryHelper LdapSearcher. The filter helpers prefer an explicit filter from the advanced
 * parameters and otherwise build an AND of objectClass clauses from a semicolon-separated class
 * list. Connection and setup failures are rethrown as plain exceptions whose message joins the
 * outer and inner messages.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using JalvaTec.tormeTro.Common.DirectoryHelper;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using AuthType = JalvaTec.tormeTro.Common.DirectoryHelper.AuthType;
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
            // A custom filter counts when it is not blank after trimming; it is then returned
            // untrimmed and used as is.
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountsSearchFilter].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.AccountsSearchFilter];
            }

            // Without a custom filter, the object classes come from UserObjectClass when accounts
            // are read from a user attribute, and from OrganizationalUnitObjectClass otherwise.
            return domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute ? GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserObjectClass].Split(';')) : GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OrganizationalUnitObjectClass].Split(';'));
        }

        /// <summary>
        /// Ignores any custom accounts filter and always filters on the OU object classes.
        /// </summary>
        public static string GetAccountsSearchByOuLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.OrganizationalUnitObjectClass].Split(';'));
        }

        public static string GetUsersSearchLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            // Same rule as the accounts filter: a non-blank UsersSearchFilter wins, otherwise the
            // UserObjectClass list is used.
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.UsersSearchFilter].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.UsersSearchFilter];
            }

            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.UserObjectClass].Split(';'));
        }

        public static string GetGroupsSearchLdapFilter(DomainConnectionSettings domainConnectionSettings)
        {
            // A non-blank GroupsSearchFilter wins; otherwise the GroupObjectClass list builds the
            // filter.
            if (domainConnectionSettings.AdvancedParameters[AdvancedParameters.GroupsSearchFilter].Trim() != string.Empty)
            {
                return domainConnectionSettings.AdvancedParameters[AdvancedParameters.GroupsSearchFilter];
            }

            return GetLdapSearchFilter(domainConnectionSettings.AdvancedParameters[AdvancedParameters.GroupObjectClass].Split(';'));
        }

        /// <summary>
        /// Retorna o filtro de busca do searcher.
        /// </summary>
        /// <param name="objectClasses">Lista de classes de objeto de contas.</param>
        /// <returns>Filtro de busca.</returns>
        public static string GetLdapSearchFilter(string[] objectClasses)
        {
            // Two or more classes are wrapped in an AND: "a;b" splits into {"a","b"} and gives
            // "(&(objectClass=a)(objectClass=b))", while a single "a" gives "(objectClass=a)" with
            // no wrapper. An empty setting splits into one empty entry and yields
            // "(objectClass=)".
            var ldapSearchFilter = new StringBuilder();
            if (objectClasses.Length > 1)
                ldapSearchFilter.Append("(&");

            foreach (var objectClass in objectClasses)
                ldapSearchFilter.Append("(objectClass=" + objectClass + ")");

            if (objectClasses.Length > 1)
                ldapSearchFilter.Append(")");

            return ldapSearchFilter.ToString();
        }

        /// <summary>
        /// Falls back to the main BaseDN when no bases are configured and writes that one-entry
        /// list back into the settings, so later calls see it too. The settings' own list is
        /// returned, not a copy.
        /// </summary>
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
            // Connects outside the try, so connection errors arrive already shaped by
            // CreateConnection and are not wrapped again here.
            IConnection connection = CreateConnection(domainConnectionSettings);

            try
            {
                // A new searcher with its own CustomParameters dictionary is built on every call,
                // so changes a caller makes to one searcher do not reach others.
                var searcher = GetSearchSettings(new JalvaTec.tormeTro.Common.DirectoryHelper.LdapSearcher(connection), connection, domainConnectionSettings);
                searcher.CustomParameters = GetCustomParameters(domainConnectionSettings.SyncSettings, domainConnectionSettings.AdvancedParameters);
                return searcher;
            }
            catch (Exception e)
            {
                // Rethrows as a plain Exception whose message is the original message, then a
                // blank line and the inner message if there is one; the original exception objects
                // are not attached.
                var errorMessage = e.Message;

                if (e.InnerException != null)
                    errorMessage += "\r\n\r\n" + e.InnerException.Message;

                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Copies the seven search options from SearchSettings onto the searcher and returns the
        /// same instance.
        /// </summary>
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
                // Basic and Negotiate share one constructor; External also passes client
                // certificates looked up by thumbprint.
                switch (domainConnectionSettings.AuthenticationType)
                {
                    case Host.Domain.DomainConnectionSettingsModule.AuthType.Basic:
                    case Host.Domain.DomainConnectionSettingsModule.AuthType.Negotiate:
                        {
                            connection = new JalvaTec.tormeTro.Common.DirectoryHelper.LdapConnection(domainConnectionSettings.ServerAddress, domainConnectionSettings.DomainName,
                                domainConnectionSettings.Logon, domainConnectionSettings.GetDecryptedPassword(), domainConnectionSettings.IgnoreDomain);
                            // Enum.Parse maps by member name, so the DirectoryHelper AuthType
                            // needs members named Basic and Negotiate; otherwise it throws
                            // ArgumentException.
                            connection.AuthType = (AuthType)Enum.Parse(typeof(AuthType), domainConnectionSettings.AuthenticationType.ToString());
                            break;
                        }
                    case Host.Domain.DomainConnectionSettingsModule.AuthType.External:
                        {
                            // Looks up the certificates matching CertificateThumbPrint through
                            // CertificateManager; the decrypted password is still passed alongside
                            // them.
                            var certificateCollection = ((ICertificateManager)new CertificateManager()).GetRepositoryCertificates(domainConnectionSettings.CertificateThumbPrint);
                            connection = new JalvaTec.tormeTro.Common.DirectoryHelper.LdapConnection(domainConnectionSettings.ServerAddress, domainConnectionSettings.DomainName,
                                domainConnectionSettings.Logon, domainConnectionSettings.GetDecryptedPassword(), certificateCollection, domainConnectionSettings.IgnoreDomain);
                            connection.AuthType = AuthType.External;
                            break;
                        }
                }

                // Port is passed as text and Timeout is converted to int before the connection is
                // opened.
                connection.Port = domainConnectionSettings.Port.ToString();
                connection.Timeout = Convert.ToInt32(domainConnectionSettings.Timeout);

                // Protocol version, SSL and the certificate check are set before Connect. When
                // ValidateCertificate is off, any server certificate is accepted; when it is on,
                // the result of X509Certificate2.Verify chain validation decides.
                connection.SessionOptions = new SessionOptions
                {
                    ProtocolVersion = Convert.ToInt32(domainConnectionSettings.LdapVersion),
                    UseSSL = domainConnectionSettings.EnableSSL,
                    // Todos os métodos de 'callback' devem ser implementados dentro da 'Infrastructure'.
                    VerifyCertificate = (connect, certificate) =>
                        !domainConnectionSettings.ValidateCertificate
                        || new X509Certificate2(certificate).Verify()
                };

                // The connection is opened here, so a returned IConnection is already connected.
                connection.Connect();

                return connection;
            }
            catch (JalvaTec.tormeTro.Common.DirectoryHelper.Exceptions.LdapConnectionException e)
            {
                // Only LdapConnectionException is rewrapped, with the outer and inner messages
                // joined by a blank line; other exceptions escape unchanged.
                var errorMessage = e.Message;

                if (e.InnerException != null)
                    errorMessage += "\r\n\r\n" + e.InnerException.Message;

                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Translates the host's advanced parameters into DirectoryHelper Parameters one key at a
        /// time. Blank values are dropped, as is any key without a case below, such as the search
        /// filters and OrganizationalUnitName. A fresh dictionary is returned on each call.
        /// </summary>
        private static Dictionary<JalvaTec.tormeTro.Common.DirectoryHelper.Parameters, string> GetCustomParameters(JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule.DomainSyncSettings domainSyncSettings, Dictionary<Host.Domain.DomainConnectionSettingsModule.AdvancedParameters, string> advancedParameters)
        {
            var newParameters = new Dictionary<JalvaTec.tormeTro.Common.DirectoryHelper.Parameters, string>();
            foreach (var parameter in advancedParameters)
            {
                // Blank values are skipped, so the key is absent from the result rather than
                // mapped to an empty string.
                if (string.IsNullOrWhiteSpace(parameter.Value))
                    continue;

                // Each case copies the value under the same-named DirectoryHelper key.
                switch (parameter.Key)
                {
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.Logon:
                        newParameters[Parameters.Logon] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.FullName:
                        newParameters[Parameters.FullName] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.Email:
                        newParameters[Parameters.Email] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.GroupName:
                        newParameters[Parameters.GroupName] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.UserObjectClass:
                        newParameters[Parameters.UserObjectClass] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.GroupObjectClass:
                        newParameters[Parameters.GroupObjectClass] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OrganizationalUnitObjectClass:
                        newParameters[Parameters.OrganizationalUnitObjectClass] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.AccountName:
                        newParameters[Parameters.AccountName] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.AccountCode:
                        newParameters[Parameters.AccountCode] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.PIN:
                        newParameters[Parameters.PIN] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.SecurePIN:
                        newParameters[Parameters.SecurePIN] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.PhysicalIdentifier:
                        newParameters[Parameters.PhysicalIdentifier] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.UserGroupMemberships:
                        newParameters[Parameters.UserGroupMemberships] = parameter.Value;
                        break;
                    case Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.ScanDirectory:
                        newParameters[Parameters.ScanDirectory] = parameter.Value;
                        break;
                }
            }

            return newParameters;
        }
    }
}
