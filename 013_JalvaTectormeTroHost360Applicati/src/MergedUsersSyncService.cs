/*
 * Replaces the local set of user merges with the set held by the portal. The links fetched with a
 * token give PrimaryKeyDC values for the main and bound user. Those keys are resolved in one read
 * against users already in the database, and each link is rebuilt around the matching User
 * entities. Every link is resolved before any write, so a missing user stops the sync and leaves
 * the stored links untouched. Otherwise all existing links are deleted and the new ones added in a
 * second unit of work.
 */
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Collections.Generic;
using System.Linq;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class MergedUsersSyncService : IMergedUsersSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IMergedUsersApiService _mergedUsersApiService;
        private readonly IIdentityService _identityService;

        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public MergedUsersSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IMergedUsersApiService mergedUsersApiService, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _mergedUsersApiService = mergedUsersApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;

            _logger = Logger.GetLogger(LogType.Server);
        }

        public void SynchronizeMergedUsers(_360SyncExecutionInfo syncInfo)
        {
            // Records the merged-users step on the shared execution info before the sync runs.
            syncInfo.ChangeCurrentStep(_360SyncStep.MergedUsers);
            SynchronizeMergedUsers();
        }

        public void SynchronizeMergedUsers()
        {
            _agentSdkManager.LogInformation("Starting sync of merged users with portal 360.");
            _logger.Info("Iniciando sincronia de usuários vinculados com o portal 360.");

            _logger.Info("Buscando usuários vinculados no servidor.");
            string token = _identityService.GetToken();
            List<MergedUser> mergedUsersOnServer = _mergedUsersApiService.GetMergedUsers(token);
            _logger.InfoFormat("Número de vínculos de usuários no servidor: {0}.", mergedUsersOnServer.Count);
            _agentSdkManager.LogInformation($"Number of user mergings on the server: {mergedUsersOnServer.Count}.");

            // Collects both sides of every link so one query can fetch all needed users. For links
            // (1,2) and (1,3) the list is [1,1,2,3], and Distinct below reduces it to [1,2,3].
            List<int> primaryKeyDCUsers = new List<int>();
            primaryKeyDCUsers.AddRange(mergedUsersOnServer.Select(u => u.MainUserPrimaryKeyDC));
            primaryKeyDCUsers.AddRange(mergedUsersOnServer.Select(u => u.BoundUserPrimaryKeyDC));

            _logger.Info("Buscando usuários que serão vinculados no banco de dados.");
            // Users must already have been synced locally. This read uses its own unit of work.
            List<User> users;
            using (IHost360UnitOfWork readUnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                users = readUnitOfWork.Users.RetrieveManyByPrimaryKeyDC(primaryKeyDCUsers.Distinct().ToList(), false, false).ToList();
            }

            _logger.Info("Criando lista de vínculos de usuários.");
            List<MergedUser> mergedUsers = new List<MergedUser>();
            foreach (MergedUser mergedUserOnServer in mergedUsersOnServer)
            {
                // For debugging purposes
                _logger.Debug($"MainUser PrimaryKeyDC: {mergedUserOnServer.MainUserPrimaryKeyDC}");
                _logger.Debug($"BoundUser PrimaryKeyDC: {mergedUserOnServer.BoundUserPrimaryKeyDC}");

                // Lookups run against the in-memory result of the single read, not the database,
                // so each link costs two list scans.
                User mainUser = users.Find(u => u.PrimaryKeyDC == mergedUserOnServer.MainUserPrimaryKeyDC);
                User boundUser = users.Find(u => u.PrimaryKeyDC == mergedUserOnServer.BoundUserPrimaryKeyDC);

                bool mainUserIsNull = mainUser is null;  // For debugging purposes
                bool boundUserIsNull = boundUser is null;  // For debugging purposes

                // Any unresolved key aborts the whole sync with SynchronizationException. No write
                // has happened yet, so the local links stay as they were.
                if (mainUserIsNull || boundUserIsNull)  // Usuarios que devem estar no banco nao estao.
                {
                    // For debugging purposes
                    _logger.Debug($"{ nameof(mainUserIsNull) }: { mainUserIsNull } - { nameof(boundUserIsNull) }: { boundUserIsNull }");
                    throw new SynchronizationException("Either a main or bound user is not synchronized.");
                }

                // A new MergedUser is built around the local User entities instead of reusing the
                // server object, so the stored link refers to the locally resolved users.
                mergedUsers.Add(new MergedUser()
                {
                    MainUser = mainUser,
                    BoundUser = boundUser
                });
            }

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Removendo vínculos existentes do banco de dados.");
                // This is a full replace rather than a diff: every stored link is removed before
                // the new list is added, so an empty server list leaves no links.
                host360UnitOfWork.MergedUsers.DeleteAll();

                _logger.Info("Adicionando novos vínculos ao banco de dados.");
                host360UnitOfWork.MergedUsers.AddBulk(mergedUsers);
            }

            _agentSdkManager.LogInformation("Synchronization of merged users with portal 360 successfully completed.");
            _logger.Info("Sincronia de usuários vinculados com o portal 360 concluída com sucesso.");
        }
    }
}
