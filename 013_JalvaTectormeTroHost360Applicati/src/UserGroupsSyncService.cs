/*
 * Pulls the user-group changes that the server reports since the last recorded sync date and
 * mirrors them into the local database, opening a short-lived unit of work for each read or write.
 * The sync entry point reads the last sync date, the page-size parameter and a token, then fetches
 * a change report. Only when that report holds changed or removed groups does it load the local
 * groups once and pass the same list first to the save step and then to the removal step. Changed
 * groups are rewired to local user and domain entities and then bulk added or bulk updated.
 * Removed groups are bulk deleted when they exist locally. The report date is stored as the new
 * last sync date only after all of this finishes without throwing.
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
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
    using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
    using global::tormeTro.Host.Antares.Application.Interfaces;
    using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class UserGroupsSyncService : IUserGroupsSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;

        private readonly IUserGroupsApiService _userGroupsApiService;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;


        public UserGroupsSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
                                     IUserGroupsApiService userGroupsApiService,
                                     ILastSyncService lastSyncService,
                                     IIdentityService identityService,
                                     IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _userGroupsApiService = userGroupsApiService;
            _lastSyncService = lastSyncService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.CommandLine);
        }

        /// <summary>
        /// Sets the current step on syncInfo to UserGroups before any sync work runs, so the step
        /// is already set if the sync below throws.
        /// </summary>
        public void SynchronizeUserGroups(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.UserGroups);
            SynchronizeUserGroups();
        }

        public void SynchronizeUserGroups()
        {
            _agentSdkManager.LogInformation("Starting sync of user groups with portal 360.");
            _logger.Info("Iniciando sincronia de grupos de usuário com o portal 360.");

            // This date limits what the server reports. It is advanced only at the end of the
            // method.
            var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.UserGroupsLastSyncDate);
            var pageSize = GetUserGroupsSyncPageSize();
            var token = _identityService.GetToken();

            _logger.Info("Buscando grupos de usuário no servidor.");
            var serverChangesReport = _userGroupsApiService.GetUserGroups(lastSyncDate, pageSize, token);

            _logger.InfoFormat("Número de grupos de usuário alterados no servidor: {0}.", serverChangesReport.ChangedItems.Count);
            _agentSdkManager.LogInformation($"Number of user groups changed on the server: {serverChangesReport.ChangedItems.Count}.");
            _logger.InfoFormat("Número de grupos de usuário removidos no servidor: {0}.", serverChangesReport.RemovedItems.Count);
            _agentSdkManager.LogInformation($"Number of user groups removed on the server: {serverChangesReport.RemovedItems.Count}.");

            // With an empty report, no local reads or writes happen, but the last sync date is
            // still moved forward to the report date.
            if (serverChangesReport.ChangedItems.Count > 0 || serverChangesReport.RemovedItems.Count > 0)
            {
                var userGroupsOnDb = GetUserGroupsFromDatabase();
                _logger.InfoFormat("Número de grupos de usuário encontrados no banco de dados: {0}.", userGroupsOnDb.Count);

                // Save runs before removal, and both receive the same userGroupsOnDb list.
                // SaveUserGroups replaces Members on the matching entries of that list before
                // RemoveObsoleteUserGroups reads it.
                SaveUserGroups(serverChangesReport, userGroupsOnDb);
                RemoveObsoleteUserGroups(serverChangesReport, userGroupsOnDb);
            }
            else
            {
                _logger.Info("Não houveram modificações nos grupos de usuários no Portal360.");
            }

            // This line is reached only if nothing above threw. A failed run keeps the previous
            // date, so the next run asks the server for the same window again.
            _lastSyncService.SaveLastSyncDate(ParameterType.UserGroupsLastSyncDate, serverChangesReport.ReportDate);
            _agentSdkManager.LogInformation("Sync of user groups with portal 360 successfully completed.");
            _logger.Info("Sincronia de grupos de usuário com o portal 360 concluída com sucesso.");
        }

        private int GetUserGroupsSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de grupo de usuários no banco de dados.");
            var pageSize = 0;
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                // The page size is stored as text in the parameters and parsed with int.Parse,
                // which throws if the stored value is not an integer.
                pageSize = int.Parse(hostUnitOfWork.Parameters.Retrieve(ParameterType.UserGroupsSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", pageSize);
            }
            return pageSize;
        }

        /// <summary>
        /// Resolves every changed server group against local data before writing anything, because
        /// persistence happens only after the loop. A group member or domain that is missing
        /// locally throws SynchronizationException and aborts the whole batch, with no partial add
        /// or update. Groups with no local match by PrimaryKeyDC are queued for addition, carrying
        /// the local User and UserDomain objects. Matched local groups receive the new member list
        /// and are queued for update.
        /// </summary>
        private void SaveUserGroups(ServerChangesReport<UserGroup, UserGroup> serverChangesReport, List<UserGroup> userGroupsOnDb)
        {
            var usersOnDb = GetUsersFromDatabase(serverChangesReport);
            _logger.InfoFormat("Número de usuários encontrados no banco de dados: {0}.", usersOnDb.Count);
            var userDomainsOnDb = GetUserDomainsFromDatabase();
            _logger.InfoFormat("Número de domínios encontrados no banco de dados: {0}.", userDomainsOnDb.Count);

            var userGroupsToAdd = new List<UserGroup>();
            var userGroupsToUpdate = new List<UserGroup>();

            foreach (var userGroupOnServer in serverChangesReport.ChangedItems)
            {
                _logger.DebugFormat("Buscando grupo de usuário {0}\\{1}({2}) no banco de dados.", userGroupOnServer.Domain.Name, userGroupOnServer.Name, userGroupOnServer.PrimaryKeyDC);
                var userGroupOnDb = userGroupsOnDb.Find(g => g.PrimaryKeyDC == userGroupOnServer.PrimaryKeyDC);
                _logger.Debug("Buscando membros do grupo de usuários no banco de dados.");
                // Keeps each local user whose PrimaryKeyDC appears among the server group's member
                // keys. The result holds local User objects, not the server's member objects.
                var usersInGroup = usersOnDb.FindAll(u => userGroupOnServer.Members.Select(m => m.PrimaryKeyDC).Contains(u.PrimaryKeyDC));
                _logger.DebugFormat("Quantidade de membros do grupo: {0}", usersInGroup.Count);
                // Only an exact count match passes. Example: the server lists members 5, 7 and 9,
                // but only 5 and 7 exist locally, so 2 ≠ 3 and the method throws. A server list
                // that repeats key 5 twice also fails, because FindAll returns the single local
                // user 5 once.
                if (userGroupOnServer.Members.Count == usersInGroup.Count)
                {
                    userGroupOnServer.Members = usersInGroup;
                }
                else
                {
                    throw new SynchronizationException("Not all user group members are synchronized.");

                }

                _logger.Debug("Buscando domínio do grupo de usuários no banco de dados.");
                // The lookup reads the server domain's PrimaryKeyDC before the Domain property is
                // overwritten. A key with no local match leaves Domain null, which triggers the
                // exception below.
                userGroupOnServer.Domain = userDomainsOnDb.Find(d => d.PrimaryKeyDC == userGroupOnServer.Domain.PrimaryKeyDC);
                if (userGroupOnServer.Domain == null)
                {
                    throw new SynchronizationException("User group domain is not synchronized.");
                }

                if (userGroupOnDb == null)
                {
                    _logger.Debug("Grupo de usuários não encontrado no banco de dados. Adicionando grupo.");
                    userGroupsToAdd.Add(userGroupOnServer);
                }
                else
                {
                    _logger.Debug("Grupo de usuários encontrado no banco de dados. Atualizando membros do grupo.");
                    // Only the member list is copied onto the existing local group. Other
                    // properties of the server version are not applied on this path.
                    userGroupOnDb.Members = userGroupOnServer.Members;

                    userGroupsToUpdate.Add(userGroupOnDb);
                }

            }

            // Both bulk calls share one unit of work, with additions issued before updates. Either
            // list may be empty.
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Adicionando {0} grupos de usuários ao banco de dados", userGroupsToAdd.Count);
                hostUnitOfWork.UserGroups.AddBulk(userGroupsToAdd);
                _logger.InfoFormat("Atualizando {0} grupos de usuários no banco de dados", userGroupsToUpdate.Count);
                hostUnitOfWork.UserGroups.UpdateBulk(userGroupsToUpdate);
            }
        }

        /// <summary>
        /// A removed server group with no local match by PrimaryKeyDC is skipped without error.
        /// Only locally found groups are passed to DeleteBulk.
        /// </summary>
        private void RemoveObsoleteUserGroups(ServerChangesReport<UserGroup, UserGroup> serverChangesReport, List<UserGroup> userGroupsOnDb)
        {
            _logger.Info("Removendo grupos de usuário obsoletos do banco de dados.");
            var userGroupsToRemove = new List<UserGroup>();
            foreach (var userGroupOnServer in serverChangesReport.RemovedItems)
            {
                // The log line dereferences Domain, so every removed item from the server must
                // carry a domain object.
                _logger.DebugFormat("Buscando grupo de usuário {0}\\{1}({2}) no banco de dados.", userGroupOnServer.Domain.Name, userGroupOnServer.Name, userGroupOnServer.PrimaryKeyDC);
                var userGroup = userGroupsOnDb.FirstOrDefault(g => g.PrimaryKeyDC == userGroupOnServer.PrimaryKeyDC);
                if (userGroup != null)
                {
                    _logger.Debug("Grupo de usuário existe no banco de dados. Removendo grupo de usuário.");
                    userGroupsToRemove.Add(userGroup);
                }
            }

            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Removendo {0} grupos de usuários do banco de dados", userGroupsToRemove.Count);
                hostUnitOfWork.UserGroups.DeleteBulk(userGroupsToRemove);
            }
        }

        private List<UserDomain> GetUserDomainsFromDatabase()
        {
            _logger.Info("Buscando domínios do banco de dados.");
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                // ToList runs inside the using block, so the rows are read before the unit of work
                // is disposed.
                return hostUnitOfWork.UserDomains.RetrieveAll().ToList();
            }
        }

        private List<UserGroup> GetUserGroupsFromDatabase()
        {
            _logger.Info("Buscando grupos de usuário do banco de dados.");
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return hostUnitOfWork.UserGroups.RetrieveAll().ToList();
            }
        }

        /// <summary>
        /// Builds one deduplicated key list from the members of both changed and removed groups and
        /// fetches them in a single query. Example: a changed group with members 1 and 2 plus a
        /// removed group with members 2 and 3 gives the keys [1, 2, 3]. The two false flags are
        /// passed as they stand.
        /// </summary>
        private List<User> GetUsersFromDatabase(ServerChangesReport<UserGroup, UserGroup> serverChangesReport)
        {
            _logger.Info("Buscando usuários no banco de dados.");
            var primaryKeysDC = new List<int>();
            primaryKeysDC.AddRange(serverChangesReport.ChangedItems.SelectMany(m => m.Members).Select(u => u.PrimaryKeyDC));
            primaryKeysDC.AddRange(serverChangesReport.RemovedItems.SelectMany(m => m.Members).Select(u => u.PrimaryKeyDC));
            using (var hostUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return hostUnitOfWork.Users.RetrieveManyByPrimaryKeyDC(primaryKeysDC.Distinct().ToList(), false, false).ToList();
            }

        }
    }
}
