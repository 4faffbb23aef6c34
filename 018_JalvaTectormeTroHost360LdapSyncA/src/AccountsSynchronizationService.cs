/*
 * Builds the difference between the accounts a domain controller reports and the accounts cached
 * in the local database, then writes that difference back in two separate steps.
 * GetSynchronizedAccounts searches LDAP, loads the domain's cached accounts and the last assigned
 * ID, and sorts each LDAP account into added, updated or unchanged. Cached accounts left unmatched
 * become removals. The caller then passes the result to SaveAddedAndUpdatedAccounts and
 * SaveRemovedAccounts, and each of these opens its own unit of work. The base DNs that failed
 * during the search are held in a field until the next GetSynchronizedAccounts call and are
 * exposed by GetBasesDNWithError.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    public class AccountsSynchronizationService : IAccountsSynchronizationService
    {
        private readonly IAccountsLdapSearcher _accountsLdapSearcher;
        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly Host.Infra.Framework.Logger.Logger _logger;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Set on each GetSynchronizedAccounts call from the searcher and returned as is by
        /// GetBasesDNWithError; it stays null until the first call.
        /// </summary>
        private List<string> _basesDNWithError;

        public AccountsSynchronizationService(ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
            IAccountsLdapSearcher accountsLdapSearcher,
            IAgentsSdkManager agentSdkManager)
        {
            _accountsLdapSearcher = accountsLdapSearcher;
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _agentSdkManager = agentSdkManager;
            _logger = Host.Infra.Framework.Logger.Logger.GetLogger(LogType.File);
        }

        public AccountsSyncResult GetSynchronizedAccounts(DomainObject domain, DomainConnectionSettings domainConnectionSettings, CancellationToken cancellationToken)
        {
            // This unit of work is only read from here and nothing is committed; it is disposed on
            // return or when a cancellation exception leaves the block.
            using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
            {
                _logger.Info("Início do processo para gerar diferencial de contas.");

                _logger.Info("Buscando contas no controlador de domínio.");
                var accountsFromDomainController = _accountsLdapSearcher.SearchAccounts(domainConnectionSettings);
                _logger.InfoFormat("Contas encontradas no controlador de domínio: {0}", accountsFromDomainController.Count);
                _agentSdkManager.LogInformation($"Accounts found on the domain controller: {accountsFromDomainController.Count}");

                // Read straight after SearchAccounts so that it describes the search just made.
                _basesDNWithError = _accountsLdapSearcher.GetBasesDNWithError();
                // Cancellation is checked between each costly step and once per account. It throws
                // OperationCanceledException, so no partial result is ever returned.
                CheckForCancelationRequested(cancellationToken);
                _logger.Info("Buscando contas no banco de dados.");
                List<Account> accountsFromDB = unitOfWork.Accounts.RetrieveAll(domain.DomainObjectID);
                _logger.InfoFormat("Contas encontradas no banco de dados: {0}", accountsFromDB.Count);

                CheckForCancelationRequested(cancellationToken);

                // New accounts get IDs counting up from this stored value, not from database
                // identity columns.
                var lastID = unitOfWork.Accounts.GetLastID();
                _logger.DebugFormat("ID de controle de contas: {0}", lastID);

                CheckForCancelationRequested(cancellationToken);

                var syncResult = new AccountsSyncResult();
                _logger.Info("Gerando diferencial de contas.");
                foreach (var accountFromDomainController in accountsFromDomainController)
                {
                    CheckForCancelationRequested(cancellationToken);

                    accountFromDomainController.Domain = domain;
                    accountFromDomainController.LoadDistinguishedName();
                    _logger.DebugFormat("Conta: {0}", accountFromDomainController.DistinguishedName);

                    if (accountFromDomainController.ParentAccount != null)
                    {
                        _logger.Debug("Carregando conta pai.");
                        // The parent is looked up only in CurrentAccounts built so far, so it is
                        // found only when it came earlier in the domain controller list. The
                        // matched entry then replaces the searcher's parent object.
                        accountFromDomainController.ParentAccount = syncResult.CurrentAccounts.Find(p => p.DistinguishedName.Equals(accountFromDomainController.ParentAccount.DistinguishedName, StringComparison.InvariantCultureIgnoreCase));
                        _logger.DebugFormat("Conta pai: {0}", accountFromDomainController.ParentAccount.DistinguishedName);
                    }

                    _logger.Debug("Buscando conta no banco de dados.");
                    Account accountFromDB = FindAccount(accountFromDomainController, accountsFromDB);
                    if (accountFromDB != null)
                    {
                        _logger.Debug("Conta encontrada no banco de dados.");
                        // A matched account counts as changed when its DN or code differs,
                        // ignoring case. The LDAP object then takes the cached AccountID so the
                        // update targets the same row, while an unchanged account keeps the cached
                        // object in CurrentAccounts.
                        if (!string.Equals(accountFromDB.DistinguishedName, accountFromDomainController.DistinguishedName, StringComparison.InvariantCultureIgnoreCase) ||
                            !string.Equals(accountFromDB.Code, accountFromDomainController.Code, StringComparison.InvariantCultureIgnoreCase))
                        {
                            _logger.Debug("Houve modificações na conta.");
                            _logger.DebugFormat("Código antigo: {0}\tCódigo novo: {1}", accountFromDB.Code, accountFromDomainController.Code);
                            _logger.DebugFormat("DistinguishedName antigo: {0}\tDistinguishedName novo: {1}", accountFromDB.DistinguishedName, accountFromDomainController.DistinguishedName);
                            accountFromDomainController.AccountID = accountFromDB.AccountID;
                            syncResult.UpdatedAccounts.Add(accountFromDomainController);
                            syncResult.CurrentAccounts.Add(accountFromDomainController);
                        }
                        else
                            syncResult.CurrentAccounts.Add(accountFromDB);

                        // Removing the match means a cached account can pair with at most one LDAP
                        // account, and whatever remains after the loop is what the domain no
                        // longer has.
                        accountsFromDB.Remove(accountFromDB);
                    }
                    else
                    {
                        _logger.Debug("Conta não encontrada no banco de dados.");
                        // Example: with lastID 120, two new accounts get 121 and 122, and
                        // AccountsLastID ends as 122; with no new accounts it stays 120.
                        accountFromDomainController.AccountID = ++lastID;
                        syncResult.AddedAccounts.Add(accountFromDomainController);
                        syncResult.CurrentAccounts.Add(accountFromDomainController);
                    }
                }

                if (accountsFromDB.Count > 0)
                    syncResult.RemovedAccounts.AddRange(accountsFromDB);

                _logger.Info("Diferencial de contas gerado com sucesso.");

                syncResult.AccountsLastID = lastID;

                _logger.InfoFormat("Contas para adicionar: {0}", syncResult.AddedAccounts.Count);
                _logger.InfoFormat("Contas para atualizar: {0}", syncResult.UpdatedAccounts.Count);
                _logger.InfoFormat("Contas para remover: {0}", syncResult.RemovedAccounts.Count);
                _logger.DebugFormat("ID de controle de contas após a sincronia: {0}", lastID);
                _logger.Info("Fim do processo para gerar diferencial de contas.");

                return syncResult;
            }
        }

        /// <summary>
        /// Does nothing for a null result. The new last ID is set and committed first, then added
        /// and updated accounts are written in bulk, each only when its list is non-empty.
        /// </summary>
        public void SaveAddedAndUpdatedAccounts(AccountsSyncResult accountsSyncResult)
        {
            if (accountsSyncResult != null)
            {
                using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
                {
                    _logger.DebugFormat("Salvar ID de sincronia no banco de dados. ID: {0}", accountsSyncResult.AccountsLastID);
                    unitOfWork.Accounts.SetLastID(accountsSyncResult.AccountsLastID);
                    _logger.Debug("Commmit no banco de dados.");
                    unitOfWork.Commit();
                    _logger.Debug("ID de sincronia salvo com sucesso.");

                    _logger.Info("Inserindo e atualizando contas sincronizadas no banco de dados.");
                    if (accountsSyncResult.AddedAccounts.Count > 0)
                    {
                        _logger.Debug("Adicionando novas contas no banco de dados.");
                        unitOfWork.Accounts.AddBulk(accountsSyncResult.AddedAccounts, null);
                        _logger.Debug("Contas adicionadas com sucesso.");
                    }

                    if (accountsSyncResult.UpdatedAccounts.Count > 0)
                    {
                        _logger.Debug("Atualizando contas no banco de dados.");
                        unitOfWork.Accounts.UpdateBulk(accountsSyncResult.UpdatedAccounts, null);
                        _logger.Debug("Contas atualizadas com sucesso.");
                    }
                    _logger.Info("Contas salvas com sucesso.");
                }
            }
        }

        /// <summary>
        /// Removals run in their own call and unit of work, and are skipped for a null result or an
        /// empty list. The batch size comes from the IN_SqlOperationBatchSize parameter, whose
        /// value must convert to an integer through Convert.ToInt32.
        /// </summary>
        public void SaveRemovedAccounts(AccountsSyncResult accountsSyncResult)
        {
            if (accountsSyncResult != null && accountsSyncResult.RemovedAccounts.Count > 0)
            {
                using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
                {
                    var batchSizeParam = unitOfWork.Parameters.Retrieve(ParameterType.IN_SqlOperationBatchSize);
                    _logger.Debug("BatchSize: " + batchSizeParam.ParameterValue);
                    _logger.Debug("Removendo contas no banco de dados.");
                    unitOfWork.Accounts.RemoveBulk(accountsSyncResult.RemovedAccounts, Convert.ToInt32(batchSizeParam.ParameterValue));
                    _logger.Debug("Contas removidas com sucesso.");
                }
            }
        }

        public List<string> GetBasesDNWithError()
        {
            return _basesDNWithError;
        }

        /// <summary>
        /// Matches by code when the LDAP account has one, comparing case-insensitively, so code ABC
        /// pairs with a cached abc. Without a code it falls back to DN, but only against cached
        /// accounts that also lack a code, so a coded cached account is never claimed by DN.
        /// Returns null when nothing matches.
        /// </summary>
        private Account FindAccount(Account accountFromDomainController, List<Account> accountsFromDB)
        {
            if (!string.IsNullOrWhiteSpace(accountFromDomainController.Code))
            {
                _logger.DebugFormat("Buscando conta por código: {0}", accountFromDomainController.Code);
                return accountsFromDB.Find(a => accountFromDomainController.Code.Equals(a.Code, StringComparison.InvariantCultureIgnoreCase));
            }

            _logger.Debug("Buscando conta por distinguishedName.");
            return accountsFromDB.Find(a => string.IsNullOrWhiteSpace(a.Code) && accountFromDomainController.DistinguishedName.Equals(a.DistinguishedName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Logs and throws OperationCanceledException rather than returning a flag, so callers need
        /// no check of their own.
        /// </summary>
        private void CheckForCancelationRequested(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                _logger.Info("Sincronia cancelada.");
                throw new OperationCanceledException();
            }
        }
    }
}
