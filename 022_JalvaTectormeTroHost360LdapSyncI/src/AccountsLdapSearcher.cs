/*
 * Reads accounts from an LDAP directory and turns them into Account entities of the sync domain,
 * linking each to a parent account and a shared DomainObject. SearchAccounts gets a searcher and a
 * filter from LdapSearcherUtils, queries every configured base DN one level deep, and passes each
 * result through ParseAccount. ParseAccount resolves parents against the accounts already parsed
 * in the same call. Base DNs that the server reports as missing, other than the main BaseDN, are
 * skipped and recorded in a list that GetBasesDNWithError exposes until the next search clears it.
 * SearchOUsWithLdapDistinguishedNames runs a single OU search and keys its results by
 * distinguished name.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Linq;
using JalvaTec.tormeTro.Common.DirectoryHelper;
using JalvaTec.tormeTro.Common.DirectoryHelper.Contracts;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

using Account = JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.Account;
using SearchScope = JalvaTec.tormeTro.Common.DirectoryHelper.SearchScope;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher
{
    public class AccountsLdapSearcher : IAccountsLdapSearcher
    {
        private readonly Host.Infra.Framework.Logger.Logger _logger;
        /// <summary>
        /// Base DNs skipped in the latest SearchAccounts call because the server reported them as
        /// missing; the list is cleared at the start of each call, not when the instance is created
        /// again.
        /// </summary>
        private readonly List<string> _basesDNWithError;

        public AccountsLdapSearcher()
        {
            _logger = Host.Infra.Framework.Logger.Logger.GetLogger(LogType.File);
            _basesDNWithError = new List<string>();
        }

        /// <summary>
        /// Carrega as contas do controlador de domínio.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão.</param>
        /// <returns>Lista de contas.</returns>
        public List<Account> SearchAccounts(DomainConnectionSettings domainConnectionSettings)
        {
            _logger.Debug("Iniciando busca por contas no controlador de domínio");
            _logger.DebugFormat("Busca por atributo de usuário: {0}", domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute);

            #region Carregando e instanciando o searcher
            _logger.Debug("Instanciando searcher");
            _logger.Debug(domainConnectionSettings.ToString());
            _logger.Debug(domainConnectionSettings.SyncSettings.AccountsSettings.ToString());
            ISearcher searcher = LdapSearcherUtils.CreateSearcher(domainConnectionSettings);

            string ldapSearchFilter = LdapSearcherUtils.GetAccountsSearchLdapFilter(domainConnectionSettings);
            _logger.DebugFormat("Filtro Ldap: {0}", ldapSearchFilter);

            #endregion

            #region Carregando a lista de BaseDN e verificando a "hierarquia"
            _logger.Debug("Carregando lista de BaseDN");
            List<string> listBaseDN = LdapSearcherUtils.GetBasesOfSearch(domainConnectionSettings);
            // Running counter shared by all base DNs. It rises once per directory entry read,
            // including entries later dropped for a blank name, so the first entry gets ID 1 and
            // numbering carries on across base DNs instead of restarting.
            int idController = 0;

            //Carregando todas em uma única lista...
            List<Account> accountsOnDomainController = new List<Account>();
            // One DomainObject instance is shared by every account built in this call, parents
            // included.
            DomainObject domain = new DomainObject { Name = domainConnectionSettings.DomainName };

            _logger.DebugFormat("Iniciando busca em {0} BaseDN", listBaseDN.Count);

            // Reset here so GetBasesDNWithError reflects only this search.
            _basesDNWithError.Clear();
            
            _logger.Debug(String.Format("Incluir código da conta: {0}", domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode));

            foreach (var baseDN in listBaseDN)
            {
                _logger.DebugFormat("Buscando BaseDN: {0}", baseDN);
                IEnumerable<JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Account> listAccountFromDomainController = null;

                // IsFromUserAttribute selects SearchAccountsByUserProperty, which also receives
                // IncludeAccountCode; otherwise SearchAccounts is used and its results are
                // reordered by depth.
                if (domainConnectionSettings.SyncSettings.AccountsSettings.IsFromUserAttribute)
                    listAccountFromDomainController = searcher.SearchAccountsByUserProperty(baseDN, ldapSearchFilter, SearchScope.OneLevel, domainConnectionSettings.SyncSettings.AccountsSettings.IncludeAccountCode);
                else
                {
                    listAccountFromDomainController = searcher.SearchAccounts(baseDN, ldapSearchFilter, SearchScope.OneLevel);
                    // Sorting by the number of Parent links puts, for example, a depth-0 entry
                    // before its depth-1 child, so ParseAccount usually finds the parent already
                    // in accountsOnDomainController instead of parsing it again. OrderBy is
                    // deferred, so the sorted sequence is only evaluated inside the try below.
                    listAccountFromDomainController = listAccountFromDomainController.OrderBy(a => GetHierarchyLevel(a));
                }

                var accountCount = 0;
                try
                {
                    // The results are enumerated here and in the foreach, so a failure raised
                    // while reading them lands in the catch.
                    if (listAccountFromDomainController.Any())
                    {
                        foreach (var accountFromDomainController in listAccountFromDomainController)
                        {
                            idController++;

                            Account account = ParseAccount(accountsOnDomainController, accountFromDomainController, domain, idController);

                            // A null result means the entry had a blank name; it is left out, but
                            // its ID number stays consumed.
                            if (account == null)
                                continue;

                            accountsOnDomainController.Add(account);
                            accountCount++;
                        }
                        _logger.DebugFormat("Contas encontradas na BaseDN: {0}", accountCount);
                    }
                }
                catch (Exception e)
                {
                    // Only a NoSuchObject LDAP error, wrapped as the inner exception, on a base DN
                    // other than the main BaseDN is tolerated: the base DN is logged, recorded and
                    // skipped, and accounts it already added stay in the result. Any other
                    // failure, including a missing main BaseDN, is rethrown and ends the whole
                    // search.
                    var ldapException = e.InnerException as DirectoryOperationException;
                    if (ldapException != null && ldapException.Response.ResultCode == ResultCode.NoSuchObject
                        && baseDN != domainConnectionSettings.BaseDN)
                    {
                        _logger.Info(e.Message + " --> filter: " + baseDN + " - " + ldapException.Response.ResultCode);
                        _basesDNWithError.Add(baseDN);
                        continue;
                    }
                    throw e;
                }
            }

            _logger.Debug("Fim da busca por contas no controlador de domínio");
            return accountsOnDomainController;
            #endregion
        }

        /// <summary>
        /// Returns the instance's own list rather than a copy, so its contents change when the next
        /// search runs.
        /// </summary>
        public List<string> GetBasesDNWithError()
        {
            return _basesDNWithError;
        }

        /// <summary>
        /// Counts Parent links up to the root: an entry with no parent is level 0, and one whose
        /// parent has no parent is level 1.
        /// </summary>
        private static int GetHierarchyLevel(JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Account account)
        {
            var hierarchyLevel = 0;
            while (account.Parent != null)
            {
                hierarchyLevel++;
                account = account.Parent;
            }
            return hierarchyLevel;
        }

        /// <summary>
        /// Carrega as contas do controlador de domínio e retorna um dicionário com o distinguishedName
        /// sendo a chave e a com a conta como o valor.
        /// </summary>
        /// <param name="domainConnectionSettings">Configurações de conexão.</param>
        /// <returns>Dicionário com as contas.</returns>
        public Dictionary<string, Account> SearchOUsWithLdapDistinguishedNames(DomainConnectionSettings domainConnectionSettings)
        {
            #region Carregando e instanciando o searcher
            // CreateSearcher connects and builds a fresh CustomParameters dictionary, so the
            // AccountName override below affects only this searcher.
            var searcher = LdapSearcherUtils.CreateSearcher(domainConnectionSettings);
            // Maps AccountName to the configured OrganizationalUnitName value for this OU search.
            searcher.CustomParameters[Parameters.AccountName] =
                domainConnectionSettings.AdvancedParameters[Host.Domain.DomainConnectionSettingsModule.AdvancedParameters.OrganizationalUnitName];

            // Always the OU object-class filter, whatever IsFromUserAttribute or a custom accounts
            // filter say.
            string ldapSearchFilter = LdapSearcherUtils.GetAccountsSearchByOuLdapFilter(domainConnectionSettings);

            #endregion

            DomainObject domain = new DomainObject { Name = domainConnectionSettings.DomainName };
            var ouAccountsByNameDictionary = new Dictionary<string, Account>();
            var accountsFromDomainController = new List<Account>();

            var idController = 0;
            // Searches only the main BaseDN, one level deep, without the depth ordering used in
            // SearchAccounts, so a parent listed after its child is parsed recursively.
            var accountsFound = searcher.SearchAccounts(domainConnectionSettings.BaseDN, ldapSearchFilter, SearchScope.OneLevel);
            foreach (var accountFromDomainController in accountsFound)
            {
                Account account = ParseAccount(accountsFromDomainController, accountFromDomainController, domain, idController);

                if (account != null)
                {
                    accountsFromDomainController.Add(account);
                    // Keyed by the directory's DistinguishedName, not the string
                    // ParseDistinguishedName rebuilds; Dictionary.Add throws ArgumentException if
                    // two results share a key.
                    ouAccountsByNameDictionary.Add(accountFromDomainController.DistinguishedName, account);
                }
            }

            return ouAccountsByNameDictionary;
        }

        /// <summary>
        /// Efetua o parser de uma conta do controlador de domínio para um objeto do Host.
        /// </summary>
        /// <param name="parsedAccounts">Lista de contas do controlador de domínio.</param>
        /// <param name="accountFromDomainController">Conta do controlador de domínio.</param>
        /// <param name="domain">Domínio.</param>
        /// <param name="idController">Parâmetro externo utilizado para popular o AccountID.</param>
        /// <returns>Conta carregada.</returns>
        private Account ParseAccount(List<Account> parsedAccounts, JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Account accountFromDomainController,
            DomainObject domain, int idController)
        {
            // Logs the DN when present and falls back to the name.
            _logger.DebugFormat("Efetuando parse da conta: {0}", !string.IsNullOrWhiteSpace(accountFromDomainController.DistinguishedName) ? accountFromDomainController.DistinguishedName : accountFromDomainController.Name);

            // Null, empty or whitespace names are rejected here, and callers skip the null.
            if (string.IsNullOrWhiteSpace(accountFromDomainController.Name))
            {
                _logger.Debug("Atributo nome está vazio. Conta será ignorada.");
                return null;
            }

            // An empty code is stored as null; the ID is the counter value the caller passed in.
            var account = new Account
            {
                AccountID = idController,
                Code = string.IsNullOrEmpty(accountFromDomainController.Code) ? null : accountFromDomainController.Code,
                Name = accountFromDomainController.Name,
                Domain = domain
            };

            if (accountFromDomainController.Parent != null)
            {
                _logger.DebugFormat("Carregando conta pai: {0}",
                    accountFromDomainController.Parent.DistinguishedName);

                // The parent is matched case-insensitively against the DistinguishedName of
                // accounts parsed earlier, using the string ParseDistinguishedName builds from the
                // directory parent chain.
                account.ParentAccount = parsedAccounts.Find(a => a.DistinguishedName.Equals(ParseDistinguishedName(accountFromDomainController.Parent),
                    StringComparison.InvariantCultureIgnoreCase));

                // With no match, the parent is parsed recursively with the child's ID and attached
                // only to this account; it is not added to parsedAccounts, so another child of the
                // same parent will not find it there. Ancestors further up are resolved the same
                // way, one recursion per level.
                if (account.ParentAccount == null)
                {
                    account.ParentAccount = this.ParseAccount(parsedAccounts,
                        accountFromDomainController.Parent, domain, idController);
                }
            }

            // Called after ParentAccount and Domain are assigned; the DistinguishedName it sets is
            // what the Find above compares against when later children are parsed.
            account.LoadDistinguishedName();
            _logger.DebugFormat("Parse realizado com sucesso: {0}", !string.IsNullOrWhiteSpace(accountFromDomainController.DistinguishedName) ? accountFromDomainController.DistinguishedName : accountFromDomainController.Name);

            return account;
        }

        /// <summary>
        /// Builds the name chain from child to root, ending with the directory entry's own Domain
        /// name. For example, an entry A whose parent is B in domain D gives
        /// "account=A,account=B,domain=D".
        /// </summary>
        private string ParseDistinguishedName(JalvaTec.tormeTro.Common.DirectoryHelper.Entities.Account account)
        {
            System.Text.StringBuilder distinguishedName = new System.Text.StringBuilder();

            distinguishedName.Append("account=");
            distinguishedName.Append(account.Name);

            var parentAccount = account.Parent;
            while (parentAccount != null)
            {
                distinguishedName.Append(",account=");
                distinguishedName.Append(parentAccount.Name);

                parentAccount = parentAccount.Parent;
            }

            distinguishedName.Append(",domain=");
            // Reads Domain from the directory entry passed in, not from the shared DomainObject.
            distinguishedName.Append(account.Domain.Name);

            return distinguishedName.ToString();
        }
    }
}
