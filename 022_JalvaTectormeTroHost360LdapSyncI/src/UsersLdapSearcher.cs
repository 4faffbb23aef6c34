/*
 * Queries a directory server for users under each configured search base and turns the returned
 * entries into domain users linked to accounts and groups that were already synchronized.
 * SearchUsers builds the searcher, the user filter and an optional organizational-unit filter
 * once, then walks every search base and hands each kept entry to ParseUser. ParseUser copies
 * logon and name, validates PIN, secure PIN and card values, and resolves account and groups by
 * matching against the lists passed in. Search bases that fail with a missing-object error are
 * collected in a list that GetBasesDNWithError returns; SearchUsers empties it at the start of
 * each call, so it reflects only the latest run.
 */
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Group = JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.Group;
using RegExPatterns = JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Formatting.RegExPatterns;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher
{
    public class UsersLdapSearcher : IUsersLdapSearcher
    {
        #region Private fields

        private readonly Logger _logger;
        /// <summary>
        /// GetBasesDNWithError hands out this same list instance, so a caller holding it sees it
        /// emptied and refilled by the next SearchUsers call.
        /// </summary>
        private readonly List<string> _basesDNWithError;

        #endregion

        #region Constructors

        public UsersLdapSearcher()
        {
            _logger = Logger.GetLogger(LogType.LdapSync);
            _basesDNWithError = new List<string>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns users in search-base order, with ids numbered across all bases rather than
        /// restarting per base.
        /// </summary>
        public List<User> SearchUsers(DomainConnectionSettings domainConnectionSettings,
                                      List<Account> synchronizedAccounts,
                                      List<Group> synchronizedGroups)
        {
            var users = new List<User>();

            _logger.Debug("Iniciando busca por usuários no controlador de domínio");
            _logger.Debug("Instanciando searcher");
            _logger.Debug(domainConnectionSettings.ToString());
            _logger.DebugFormat("UsersSync Settings: {0}", domainConnectionSettings.SyncSettings.UsersSettings.ToString());
            _logger.DebugFormat("GroupsSync Settings: {0}", domainConnectionSettings.SyncSettings.GroupsSettings.ToString());
            _logger.DebugFormat("AccountsSync Settings: {0}", domainConnectionSettings.SyncSettings.AccountsSettings.ToString());

            var searcher = LdapSearcherUtils.CreateSearcher(domainConnectionSettings);

            var userLdapFilter = LdapSearcherUtils.GetUsersSearchLdapFilter(domainConnectionSettings);
            _logger.DebugFormat("Filtro de usuários Ldap: {0}", userLdapFilter);

            // Stays empty unless accounts are enabled and are not taken from a user attribute,
            // that is, when accounts come from organizational units.
            var organizationalUnitLdapFilter = string.Empty;
            if (domainConnectionSettings.SyncSettings.AccountsSettings.Enabled &&
                !domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute)
            {
                _logger.Debug("Importar contas de usuários por unidades organizacionais.");
                organizationalUnitLdapFilter = LdapSearcherUtils.GetAccountsSearchLdapFilter(domainConnectionSettings);
                _logger.DebugFormat("Filtro de contas Ldap: {0}", organizationalUnitLdapFilter);
            }

            _logger.Debug("Carregando lista de BaseDN");
            var basesOfSearch = LdapSearcherUtils.GetBasesOfSearch(domainConnectionSettings);

            var domain = new DomainObject { Name = domainConnectionSettings.DomainName };
            // Shared counter across all bases, pre-incremented before each ParseUser call. An
            // entry that ParseUser rejects still uses up an id, so with three entries where the
            // second has no logon the users get ids 1 and 3. Entries dropped by the account check
            // below use no id.
            int userID = 0;

            _logger.DebugFormat("Iniciando busca em {0} BaseDN", basesOfSearch.Count);
            // Reset here so the error list only holds bases from this run.
            _basesDNWithError.Clear();

            // True either when account codes come from a user attribute and IncludeAccountCode is
            // set, or whenever accounts come from organizational units; the Enabled flag is not
            // part of this test.
            bool includeAccountCode = (domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute && domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode) ||
                                      domainConnectionSettings.SyncSettings.AccountsSettings.IsFromOrganizationalUnit;
            _logger.Debug($"Incluir código da conta: {includeAccountCode}");
            foreach (var baseOfSearch in basesOfSearch)
            {
                int usersCount = 0;

                _logger.DebugFormat("Buscando BaseDN: {0}", baseOfSearch);

                // This call sits outside the try block, so only failures raised while the results
                // are enumerated and parsed reach the catch below.
                var usersFromDomainController = searcher.SearchUsers(
                    baseOfSearch,
                    userLdapFilter,
                    organizationalUnitLdapFilter,
                    Common.DirectoryHelper.SearchScope.Subtree,
                    domainConnectionSettings.SyncSettings.AccountsSettings.Enabled,
                    domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute,
                    domainConnectionSettings.SyncSettings.GroupsSettings.Enabled,
                    domainConnectionSettings.SyncSettings.UsersSettings.IncludeEmail,
                    domainConnectionSettings.SyncSettings.UsersSettings.IncludePIN,
                    domainConnectionSettings.SyncSettings.UsersSettings.IncludeSecurePIN,
                    domainConnectionSettings.SyncSettings.UsersSettings.IncludePhysicalIdentifier,
                    includeAccountCode
                );

                try
                {
                    if (usersFromDomainController.Any())
                    {
                        foreach (var userFromDomainController in usersFromDomainController)
                        {

                            // When accounts come from a user attribute and users without an
                            // account are not wanted, entries with no account are dropped before
                            // parsing.
                            if (domainConnectionSettings.SyncSettings.AccountsSettings.Enabled &&
                                domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute &&
                                !domainConnectionSettings.SyncSettings.AccountsSettings.IncludeUsersWithoutAccount &&
                                userFromDomainController.Account == null)
                            {
                                continue;
                            }

                            var user = ParseUser(userFromDomainController, ++userID, domain,
                                                 domainConnectionSettings, synchronizedAccounts, synchronizedGroups);

                            // A null result means ParseUser rejected the entry for a blank logon;
                            // it is neither added nor counted.
                            if (user != null)
                            {
                                users.Add(user);
                                usersCount++;
                            }
                        }

                        _logger.DebugFormat("Usuários encontrados na BaseDN: {0}", usersCount);
                    }
                }
                catch (Exception e)
                {
                    // Only a wrapped DirectoryOperationException with NoSuchObject on a base other
                    // than the configured root BaseDN is tolerated: the base is logged and
                    // recorded and the loop moves to the next base. Users already added from that
                    // base before the failure stay in the result. Any other error, or a missing
                    // root base, is rethrown and ends the whole search.
                    var directoryEx = e.InnerException as DirectoryOperationException;
                    if (directoryEx != null &&
                        directoryEx.Response.ResultCode == ResultCode.NoSuchObject &&
                        baseOfSearch != domainConnectionSettings.BaseDN)
                    {
                        _logger.Info(e.Message + " --> filter: " + baseOfSearch + " - " + directoryEx.Response.ResultCode.ToString());
                        _basesDNWithError.Add(baseOfSearch);
                        continue;
                    }
                    throw e;
                }
            }

            _logger.DebugFormat("Total de usuários encontrados: {0}", users.Count);
            _logger.Debug("Fim da busca por usuário no controlador de domínio");

            return users;
        }

        public List<string> GetBasesDNWithError()
        {
            return _basesDNWithError;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Maps one directory entry to a User, or returns null when the logon is blank. Optional
        /// fields are filled only when their Include flag is set, and are otherwise left at the
        /// User defaults.
        /// </summary>
        private User ParseUser(Common.DirectoryHelper.Entities.User userFromDomainController,
                               int userID,
                               DomainObject domain,
                               DomainConnectionSettings domainConnectionSettings,
                               List<Account> synchronizedAccounts,
                               List<Group> synchronizedGroups)
        {
            _logger.DebugFormat("Parser usuário: {0}", userFromDomainController.DistinguishedName);

            if (string.IsNullOrWhiteSpace(userFromDomainController.Logon))
            {
                _logger.Debug("Atributo logon está vazio. Usuário será ignorado.");
                return null;
            }

            var user = new User();

            user.UserID = userID;
            user.Logon = userFromDomainController.Logon;
            user.FullName = userFromDomainController.FullName;
            user.Domain = domain;

            if (domainConnectionSettings.SyncSettings.UsersSettings.IncludeEmail)
            {
                user.Email = userFromDomainController.Email;
            }

            if (domainConnectionSettings.SyncSettings.UsersSettings.IncludePIN)
            {
                // An invalid PIN does not reject the user; the value is replaced with an empty
                // string.
                if (!ValidatePin(userFromDomainController.Pin))
                {
                    _logger.Debug("Valor mapeado para Pin é inválido.");
                    user.Pin = string.Empty;
                }
                else
                {
                    user.Pin = userFromDomainController.Pin;
                }
            }

            if (domainConnectionSettings.SyncSettings.UsersSettings.IncludeSecurePIN)
            {
                if (!ValidatePin(userFromDomainController.SecurePin))
                {
                    _logger.Debug("Valor mapeado para SecurePin é inválido.");
                    user.SecurePin = string.Empty;
                }
                else
                {
                    user.SecurePin = userFromDomainController.SecurePin;
                }
            }

            if (domainConnectionSettings.SyncSettings.UsersSettings.IncludePhysicalIdentifier)
            {
                // A blank identifier is copied through as is; only a non-blank value that fails
                // the card pattern is replaced with an empty string.
                if (!string.IsNullOrWhiteSpace(userFromDomainController.PhysicalIdentifier)
                    && !ValidatePhysicalIdentifier(userFromDomainController.PhysicalIdentifier))
                {
                    _logger.Info("Cartão: " + userFromDomainController.PhysicalIdentifier
                                            + " do usuário " + userFromDomainController.Logon
                                            + " é inválido.");
                    user.PhysicalIdentifier = string.Empty;
                }
                else
                {
                    user.PhysicalIdentifier = userFromDomainController.PhysicalIdentifier;
                }
            }

            if (domainConnectionSettings.SyncSettings.AccountsSettings.Enabled &&
                userFromDomainController.Account != null)
            {
                // The built name is always computed, but it is only used for matching when the
                // account has no code; otherwise it serves just the log line.
                var accountDistinguishedName = ParseDistinguishedName(userFromDomainController.Account);

                _logger.DebugFormat("Buscar conta do usuário: {0}", accountDistinguishedName);

                if (!string.IsNullOrWhiteSpace(userFromDomainController.Account.Code))
                {
                    _logger.DebugFormat("Código da conta: {0}", userFromDomainController.Account.Code);

                    // Find returns the first account whose code matches ignoring case, or null, so
                    // an unmatched code leaves the user without an account.
                    user.Account = synchronizedAccounts.Find(a => userFromDomainController.Account.Code
                                .Equals(a.Code, StringComparison.InvariantCultureIgnoreCase));
                }
                else
                {
                    // Only synchronized accounts without a code are candidates here, compared by
                    // the built distinguished name ignoring case.
                    user.Account = synchronizedAccounts.Find(a => String.IsNullOrWhiteSpace(a.Code) &&
                                a.DistinguishedName.Equals(accountDistinguishedName, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            if (domainConnectionSettings.SyncSettings.GroupsSettings.Enabled)
            {
                // Each directory group is matched by name, ignoring case, against the synchronized
                // groups; groups outside that list are skipped instead of being created.
                foreach (var groupFromDomainController in userFromDomainController.Groups)
                {
                    _logger.DebugFormat("Incluir grupo do usuário: {0}", groupFromDomainController.Name);

                    var synchronizedGroup = synchronizedGroups.Find(g => g.Name.Equals(groupFromDomainController.Name, StringComparison.InvariantCultureIgnoreCase));
                    if (synchronizedGroup != null)
                    {
                        user.AddGroupUserMembership(synchronizedGroup);
                    }
                    else
                    {
                        _logger.Debug("Grupo fora do escopo do filtro de sincronia. Grupo será ignorado.");
                    }
                }
            }

            _logger.Debug("Parser do usuário realizado com sucesso.");
            return user;
        }

        private Boolean ValidatePin(string pinValue)
        {
            long result;

            // A PIN must be 3 to 15 characters long and parse as a long. For example "0123"
            // passes, "12a" fails, and a 16-digit number fails on length even though it fits in a
            // long. Because long.TryParse accepts a leading sign and surrounding whitespace by
            // default, "-12" also passes.
            if (string.IsNullOrWhiteSpace(pinValue) || pinValue.Length < 3 || pinValue.Length > 15 || !long.TryParse(pinValue, out result))
            {
                return false;
            }

            return true;
        }

        private Boolean ValidatePhysicalIdentifier(string physicalIdentifier)
        {
            // Validity rests wholly on the shared ValidCard pattern; a new Regex is built on every
            // call.
            return new Regex(RegExPatterns.ValidCard).IsMatch(physicalIdentifier);
        }

        private string ParseDistinguishedName(Common.DirectoryHelper.Entities.Account account)
        {
            // Builds the name from the account outward through each parent, then the domain. An
            // account "Sales" whose parent is "Finance" in domain "corp" gives
            // "account=Sales,account=Finance,domain=corp". The account's Domain must be set, or
            // reading its Name throws.
            var sb = new StringBuilder();

            sb.Append("account=");
            sb.Append(account.Name);
            var acccountParent = account.Parent;
            while (acccountParent != null)
            {
                sb.Append(",account=");
                sb.Append(acccountParent.Name);
                acccountParent = acccountParent.Parent;
            }
            sb.Append(",domain=");
            sb.Append(account.Domain.Name);

            return sb.ToString();
        }

        #endregion
    }
}
