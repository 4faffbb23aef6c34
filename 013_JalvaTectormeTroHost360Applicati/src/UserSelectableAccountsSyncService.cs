/*
 * Brings the local selection settings of accounts into line with the accounts the server reports
 * as changed since the last sync date. The sync entry point reads the page size, a token and the
 * last sync date, fetches a change report, then loads the local users named as allowed users and
 * the local accounts named in the report. It merges the server's selection type and allowed users
 * onto those local accounts. All writes happen in one unit of work: the accounts are updated, then
 * their selectable-account relations are deleted and added again. The report date becomes the new
 * last sync date only after that write returns, and RemoveAll separately clears all
 * selectable-account relations.
 */
namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
    using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
    using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
    using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
    using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
    using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
    using global::tormeTro.Host.Antares.Application.Interfaces;
    using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class UserSelectableAccountsSyncService : IUserSelectableAccountsSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        private readonly IUserSelectableAccountsApiService _userSelectableAccountsApiService;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;

        public UserSelectableAccountsSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
                                                 IUserSelectableAccountsApiService userSelectableAccountsApiService,
                                                 ILastSyncService lastSyncService,
                                                 IIdentityService identityService,
                                                 IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _userSelectableAccountsApiService = userSelectableAccountsApiService;
            _lastSyncService = lastSyncService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.CommandLine);
        }

        public void SynchronizeUserSelectableAccounts(_360SyncExecutionInfo syncInfo)
        {
            // Sets the current step on syncInfo to UserSelectableAccounts before any sync work
            // runs.
            syncInfo.ChangeCurrentStep(_360SyncStep.UserSelectableAccounts);
            SynchronizeUserSelectableAccounts();
        }

        public void SynchronizeUserSelectableAccounts()
        {
            _agentSdkManager.LogInformation("Starting sync of selectable accounts with portal 360.");
            _logger.Info("Iniciando da sincronia de contas selecionáveis com o portal 360.");

            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
            var pageSize = GetUserSelectableAccountsSyncPageSize();
            var token = _identityService.GetToken();

            _logger.DebugFormat("Buscando UserSelectableAccountsLastSyncDate no banco de dados.");
            var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.UserSelectableAccountsLastSyncDate);
            // This format is used only for logging. The date itself is passed to the server
            // unchanged.
            _logger.DebugFormat("UserSelectableAccountsLastSyncDate: {0}.", lastSyncDate.ToString("dd/MM/yyyy HH:mm:ss"));

            _logger.Info("Buscando contas selecionáveis no servidor.");
            var serverChangesReport = _userSelectableAccountsApiService.GetUserSelectableAccounts(lastSyncDate, pageSize, token);
            _logger.InfoFormat("Número de contas selecionáveis alteradas no servidor: {0}.", serverChangesReport.ChangedItems.Count);
            _agentSdkManager.LogInformation($"Number of selectable accounts changed on the server: {serverChangesReport.ChangedItems.Count}.");

            // There is no empty-report check here. With zero changed items, both lookups and all
            // three bulk writes still run, with empty key lists and empty account lists.
            var usersOnDb = GetUsersFromDatabase(serverChangesReport);
            _logger.InfoFormat("Número de usuários encontrados no banco de dados: {0}.", usersOnDb.Count);

            var accountsOnDb = GetAccountsFromDatabase(serverChangesReport);
            _logger.InfoFormat("Número de contas encontradas no banco de dados: {0}.", accountsOnDb.Count);

            // The returned list is the same accountsOnDb list, already changed in place by the
            // merge.
            var accountsToUpdate = GetUpdatedSelectableAccounts(usersOnDb, accountsOnDb, serverChangesReport.ChangedItems);

            _logger.Info("Persistindo atualizações no banco de dados.");
            // All three calls share one unit of work and receive the same account list. The
            // relation delete is issued before the relation add.
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Atualizando contas no banco de dados.");
                hostUnitOfWork.Accounts.UpdateBulk(accountsToUpdate);
                _logger.Info("Removendo relações de contas selecionáveis obsoletas do banco de dados.");
                hostUnitOfWork.UserSelectableAccounts.DeleteBulk(accountsToUpdate);
                _logger.Info("Adicionando novas relações de contas selecionáveis ao banco de dados.");
                hostUnitOfWork.UserSelectableAccounts.AddBulk(accountsToUpdate);
            }
            _logger.DebugFormat("Salvar LastSyncDate no banco de dados: {0}.", serverChangesReport.ReportDate.ToString("dd/MM/yyyy HH:mm:ss"));
            // This line is reached only if the merge and the writes above did not throw. A failed
            // run keeps the old date, so the next run fetches the same window again.
            _lastSyncService.SaveLastSyncDate(ParameterType.UserSelectableAccountsLastSyncDate, serverChangesReport.ReportDate);
            _agentSdkManager.LogInformation("Sync of selectable accounts with portal 360 successfully completed.");
            _logger.Info("Sincronia de contas selecionáveis por usuários com o portal 360 concluída com sucesso.");
        }

        /// <summary>
        /// Clears every selectable-account relation, whatever the last sync date. It does not reset
        /// the stored last sync date.
        /// </summary>
        public void RemoveAll()
        {
            _logger.Info("Removendo todas as relações de contas selecionáveis do banco de dados.");
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                hostUnitOfWork.UserSelectableAccounts.DeleteAll();
            }
            _logger.Info("Relações removidas com sucesso.");
        }

        /// <summary>
        /// For each server account, finds the local account by PrimaryKeyDC and throws
        /// SynchronizationException when it is missing, after logging the message at Info level. It
        /// copies the server's SelectionType when it differs. For AllowedUsers it appends the local
        /// User matching each server-listed user, and an unknown user also throws. A throw stops
        /// the merge before anything is written, since persistence happens in the caller.
        /// </summary>
        private List<Account> GetUpdatedSelectableAccounts(List<User> usersOnDb, List<Account> accountsOnDb, IEnumerable<Account> accountsOnServer)
        {
            _logger.Info("Atualizando relações de contas selecionáveis.");
            foreach (var accountOnServer in accountsOnServer)
            {
                _logger.Debug($"Atualizando conta {accountOnServer.Name} - {accountOnServer.Code} ({accountOnServer.PrimaryKeyDC})");
                Account accountOnDb = accountsOnDb.Find(a => a.PrimaryKeyDC == accountOnServer.PrimaryKeyDC);
                if (accountOnDb == null)
                {
                    string message = $"Account not found on DB: {accountOnServer.Name} - {accountOnServer.Code} ({accountOnServer.PrimaryKeyDC})";
                    _logger.Info(message);
                    throw new SynchronizationException(message);
                }

                if (accountOnDb.SelectionType != accountOnServer.SelectionType)
                {
                    _logger.Debug("Alterando SelectionType da conta de " + accountOnDb.SelectionType.ToString() + " para " + accountOnServer.SelectionType.ToString());
                    accountOnDb.SelectionType = accountOnServer.SelectionType;
                }

                // This check runs after the type copy, so it tests the server's selection type.
                // For any other type, the server's allowed users are ignored.
                if (accountOnDb.SelectionType == AccountSelectionType.AllowedUsers)
                {
                    foreach (var userOnServer in accountOnServer.SelectionAllowedUsers)
                    {
                        _logger.Debug($"Buscando usuário {userOnServer.Domain.Name}\\{userOnServer.LogonName} ({userOnServer.PrimaryKeyDC}) no banco de dados.");
                        var userOnDb = usersOnDb.Find(u => u.PrimaryKeyDC == userOnServer.PrimaryKeyDC);
                        if (userOnDb == null)
                        {
                            string message = $"User not found on DB: {userOnServer.Domain.Name}\\{userOnServer.LogonName}({userOnServer.PrimaryKeyDC})";
                            _logger.Info(message);
                            throw new SynchronizationException(message);
                        }

                        _logger.Debug("Adicionando usuário à lista de permitidos.");
                        accountOnDb.SelectionAllowedUsers.Add(userOnDb);
                    }
                }
            }
            return accountsOnDb;
        }
       
        /// <summary>
        /// Collects the allowed-user keys of all changed accounts without deduplicating them.
        /// Example: two accounts that both allow user 4 give the keys [4, 4]. The two false flags
        /// are passed as they stand.
        /// </summary>
        private List<User> GetUsersFromDatabase(ServerChangesReport<Account> serverChangesReport)
        {
            _logger.Info("Buscando usuários no banco de dados.");
            var usersPrimaryKeysDC = new List<int>();
            usersPrimaryKeysDC.AddRange(serverChangesReport.ChangedItems.SelectMany(a => a.SelectionAllowedUsers.Select(u => u.PrimaryKeyDC)));
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return hostUnitOfWork.Users.RetrieveManyByPrimaryKeyDC(usersPrimaryKeysDC, false, false).ToList();
            }
        }

        /// <summary>
        /// Loads only the accounts named in the report, so the merge can find local matches solely
        /// for those keys.
        /// </summary>
        private List<Account> GetAccountsFromDatabase(ServerChangesReport<Account> serverChangesReport)
        {
            _logger.Info("Buscando contas no banco de dados.");
            var accountsPrimaryKeysDC = new List<int>();
            accountsPrimaryKeysDC.AddRange(serverChangesReport.ChangedItems.Select(a => a.PrimaryKeyDC));
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return hostUnitOfWork.Accounts.RetrieveManyByPrimaryKeyDC(accountsPrimaryKeysDC.ToList()).ToList();
            }
        }

        private int GetUserSelectableAccountsSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de UserSelectableAccounts no banco de dados.");
            var pageSize = 0;
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                // The page size is parsed with int.Parse, which throws if the stored parameter
                // value is not an integer.
                pageSize = int.Parse(hostUnitOfWork.Parameters.Retrieve(ParameterType.UserSelectableAccountsSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", pageSize);
            }
            return pageSize;
        }
    }
}
