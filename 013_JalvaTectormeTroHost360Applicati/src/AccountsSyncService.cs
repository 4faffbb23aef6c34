/*
 * Pulls account changes from the 360 server since the last recorded sync and applies them to the
 * local database. SynchronizeAccounts reads the last sync date and page size from stored
 * parameters, gets a token, and asks the server for a change report. It loads all local accounts
 * once, then matches the report's changed and removed items against them by PrimaryKeyDC to build
 * add, update and delete batches. After those writes it stores the report's date as the next lower
 * bound and increments a cache control counter parameter. Each database step opens its own unit of
 * work from the factory.
 */
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class AccountsSyncService : IAccountsSyncService
    {
        private readonly IAccountsApiService _accountsApiService;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;

        public AccountsSyncService(
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IAccountsApiService accountsApiService,
            ILastSyncService lastSyncService,
            IIdentityService identityService,
            IAgentsSdkManager agentSdkManager)
        {
            _accountsApiService = accountsApiService;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _lastSyncService = lastSyncService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Tray);
        }

        public void SynchronizeAccounts(_360SyncExecutionInfo syncInfo)
        {
            // Sets the step on syncInfo before any work starts, so the Accounts step is already
            // recorded if the sync below throws.
            syncInfo.ChangeCurrentStep(_360SyncStep.Accounts);

            SynchronizeAccounts();
        }

        public void SynchronizeAccounts()
        {
            _logger.Info("Iniciando sincronia de contas com o portal 360.");
            _agentSdkManager.LogInformation("Starting account sync with the portal 360.");

            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
            // Only changes after this date are requested. It is advanced only at the end, after
            // saves and removals, so an exception earlier leaves it unchanged and the next run
            // asks for the same range again.
            var lastSync = _lastSyncService.GetLastSyncDate(ParameterType.AccountsLastSyncDate);
            // Read before the server call, so a missing or non-numeric page size stops the sync
            // before anything is fetched.
            var pageSize = GetAccountsSyncPageSize();

            var token = _identityService.GetToken();

            _logger.Info("Buscando contas no servidor.");
            var serverChangesReport =
                _accountsApiService.GetAccounts(lastSync, pageSize, token);
            _logger.InfoFormat("Número de contas alteradas no servidor: {0}.", serverChangesReport.ChangedItems.Count);
            _agentSdkManager.LogInformation($"Number of changed accounts on the server: {serverChangesReport.ChangedItems.Count}.");
            _logger.InfoFormat("Número de contas removidas no servidor: {0}.", serverChangesReport.RemovedItems.Count);
            _agentSdkManager.LogInformation($"Number of accounts removed on the server: {serverChangesReport.RemovedItems.Count}.");

            // The full local list is loaded once and shared by SaveAccounts and
            // RemoveObsoleteAccounts, which both search it in memory instead of querying per
            // account.
            var accounts = GetAccountsFromDatabase();
            _logger.InfoFormat("Número de contas encontradas no banco de dados: {0}.", accounts.Count);

            _logger.Info("Sincronizando contas do servidor com contas do banco de dados.");
            SaveAccounts(serverChangesReport, accounts);
            RemoveObsoleteAccounts(serverChangesReport, accounts);
            // Uses the report's own date from the server rather than the local clock as the bound
            // for the next sync.
            _lastSyncService.SaveLastSyncDate(ParameterType.AccountsLastSyncDate, serverChangesReport.ReportDate);

            _logger.Info("Atualizando ID de controle de contas no banco de dados.");
            // Runs after every completed sync, even when the report had no changes, so the counter
            // moves on each successful run.
            UpdateCacheAccountsControlId();

            _agentSdkManager.LogInformation("Account sync with the portal 360 successfully completed.");
            _logger.Info("Sincronia de contas com o portal 360 concluída com sucesso.");
        }

        private List<Account> GetAccountsFromDatabase()
        {
            _logger.Info("Buscando contas no banco de dados.");
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                return uow.Accounts.RetrieveAll().ToList();
            }
        }

        private void SaveAccounts(ServerChangesReport<Account, Account> serverChangesReport, List<Account> accountsOnDb)
        {
            var accountsToAdd = new List<Account>();
            var accountsToUpdate = new List<Account>();

            foreach (var accountOnServer in serverChangesReport.ChangedItems)
            {
                _logger.DebugFormat("Buscando conta {0} no banco de dados.", accountOnServer.PrimaryKeyDC);
                // Linear search per server item, matching on PrimaryKeyDC only; if the same key
                // appears twice locally the first match wins, and if the report repeats a key that
                // is not stored locally both copies land in accountsToAdd.
                var accountOnDb = accountsOnDb.FirstOrDefault(a => a.PrimaryKeyDC == accountOnServer.PrimaryKeyDC);

                if (accountOnDb == null)
                {
                    _logger.Debug("Conta não existe no banco de dados. Adicionando conta.");
                    accountsToAdd.Add(accountOnServer);
                }
                else
                {
                    _logger.Debug("Conta já existe no banco de dados.");
                    // Accounts equal to their stored copy are skipped, so UpdateBulk only receives
                    // rows whose values differ. The database instance, after CopyTo, is the one
                    // queued for update.
                    if (!accountOnServer.IsEqual(accountOnDb))
                    {
                        _logger.Debug("Atualizando propriedades da conta.");
                        accountOnServer.CopyTo(accountOnDb);
                        accountsToUpdate.Add(accountOnDb);
                    }
                }
            }

            // The add and update batches are written even when empty; both go through one unit of
            // work opened after all comparisons are done.
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Adicionando {0} contas ao banco de dados.", accountsToAdd.Count);
                uow.Accounts.AddBulk(accountsToAdd);
                _logger.InfoFormat("Atualizando {0} contas no banco de dados.", accountsToUpdate.Count);
                uow.Accounts.UpdateBulk(accountsToUpdate);
            }
        }

        private void RemoveObsoleteAccounts(ServerChangesReport<Account, Account> serverChangesReport, List<Account> accountsOnDb)
        {
            var accountsToDelete = new List<Account>();

            foreach (var accountOnServer in serverChangesReport.RemovedItems)
            {
                _logger.DebugFormat("Buscando conta {0} no banco de dados.", accountOnServer.PrimaryKeyDC);
                var accountOnDb = accountsOnDb.FirstOrDefault(a => a.PrimaryKeyDC == accountOnServer.PrimaryKeyDC);

                // A removal for an account that is not stored locally is ignored, so removing
                // something already absent does nothing.
                if (accountOnDb != null)
                {
                    _logger.Debug("Conta existe no banco de dados. Removendo conta.");
                    accountsToDelete.Add(accountOnDb);
                }
            }

            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Removendo {0} contas do banco de dados.", accountsToDelete.Count);
                uow.Accounts.DeleteBulk(accountsToDelete);
            }
        }

        private int GetAccountsSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de Accounts no banco de dados.");
            var pageSize = 0;
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                // int.Parse throws FormatException on a non-numeric stored value, which aborts the
                // whole account sync.
                pageSize = int.Parse(uow.Parameters.Retrieve(ParameterType.AccountsSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", pageSize);
            }
            return pageSize;
        }

        private void UpdateCacheAccountsControlId()
        {
            using (var uow = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Buscando ID da sincronia de contas.");
                var parameter = uow.Parameters.Retrieve(ParameterType.CacheAccountsControlID);
                var accountsSyncControlId = int.Parse(parameter.ParameterValue);
                // Pre-increment, so a stored "7" is saved as "8" and the logged value is also 8.
                // This method calls Commit explicitly after Save.
                parameter.ParameterValue = (++accountsSyncControlId).ToString();
                uow.Parameters.Save(parameter);
                uow.Commit();
                _logger.DebugFormat("Novo ID da sincronia de contas: {0}.", accountsSyncControlId);
            }
        }
    }
}
