/*
 * Synchronizes locally stored policies and policy members with the 360 portal server. Policies are
 * reconciled as a full set: every server policy is added or updated, and database policies missing
 * from the server are deleted, all in one unit of work. Policy members are synced as a delta since
 * the last stored sync date, fetched in pages of a size read from the parameters table. Changed
 * members are linked to locally stored policies, users, printers and groups before a bulk insert,
 * and removed keys are bulk deleted. Most helpers open their own short-lived unit of work from the
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using System.Diagnostics;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    /// <summary>
    /// Each public sync method fetches a token from the identity service per call and logs to two
    /// sinks: English messages through the agents SDK and Portuguese messages through the local
    /// logger.
    /// </summary>
    public class PoliciesSyncService : IPoliciesSyncService
    {
        private readonly IPoliciesApiService _policiesApiService;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        /// <summary>
        /// Receives only the English progress messages; detailed step logging goes to _logger.
        /// </summary>
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;

        /// <summary>
        /// The logger is taken from the shared logger registry under the 360 sync log type rather
        /// than injected, so all instances write to the same sync log.
        /// </summary>
        public PoliciesSyncService(IPoliciesApiService policiesApiService, ILastSyncService lastSyncService, IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _policiesApiService = policiesApiService;
            _lastSyncService = lastSyncService;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType._360SyncService);
        }

        /// <summary>
        /// Records the Policies step on the shared execution info before delegating, so a failure
        /// during the sync can be attributed to this step.
        /// </summary>
        public void SynchronizePolicies(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.Policies);

            SynchronizePolicies();
        }

        /// <summary>
        /// Full reconciliation: the whole server list is compared with the whole database list, so
        /// the cost grows with the total number of policies, not with the number changed.
        /// </summary>
        public void SynchronizePolicies()
        {
            _agentSdkManager.LogInformation("Starting policy sync with portal 360.");
            _logger.Info("Iniciando sincronia de políticas com o portal 360.");

            _logger.Info("Buscando políticas no servidor.");
            string token = _identityService.GetToken();

            // The token is fetched immediately before the call that needs it and is not cached
            // between sync runs.
            List<Policy> policiesOnServer = _policiesApiService.GetPolicies(token);

            _logger.Info($"Quantidade de políticas encontradas no servidor: {policiesOnServer.Count}.");

            // Collected outside the unit of work so the old filters of updated policies can still
            // be deleted after the loop and the commit.
            List<PolicyFilter> policyFiltersForDelete = new List<PolicyFilter>();
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Buscando políticas no banco de dados.");

                // This list serves as a working set: matched entries are removed from it in the
                // loop, and whatever remains afterwards is the set to delete.
                List<Policy> policiesOnDatabase = unitOfWork.Policies.RetrieveAll();

                _logger.Info($"Quantidade de políticas encontradas banco de dados: {policiesOnDatabase.Count}.");
                _agentSdkManager.LogInformation($"Number of policies found in database: {policiesOnDatabase.Count}.");

                foreach (Policy policyOnServer in policiesOnServer)
                {
                    _logger.Debug($"Buscando política {policyOnServer.PrimaryKeyDC} no banco de dados.");
                    // Policies are matched only on PrimaryKeyDC; a server policy with no match is
                    // treated as new.
                    Policy policyOnDatabase = policiesOnDatabase.Find(p => p.PrimaryKeyDC == policyOnServer.PrimaryKeyDC);
                    if (policyOnDatabase == null)
                    {
                        _logger.Debug("Política não encontrada, adicionando política no banco de dados.");
                        unitOfWork.Policies.Add(policyOnServer);
                    }
                    else if (!policyOnDatabase.IsEqual(policyOnServer))
                    {
                        _logger.Debug("Política encontrada, atualizando propriedades no banco de dados.");
                        // The current JobFilter is captured before CopyTo overwrites the database
                        // entity's properties with server values; once CopyTo has run, the old
                        // filter reference is gone.
                        policyFiltersForDelete.Add(policyOnDatabase.JobFilter);
                        policyOnServer.CopyTo(policyOnDatabase);
                        unitOfWork.Policies.Update(policyOnDatabase);
                    }

                    // For a newly added policy, policyOnDatabase is null; List.Remove then finds
                    // nothing and returns false. Example: server keys {1,2} and database keys
                    // {2,3} leave {3} here after the loop.
                    policiesOnDatabase.Remove(policyOnDatabase);
                }

                _logger.Info($"Removendo {policiesOnDatabase.Count} políticas do banco de dados.");
                // Whatever survived the loop exists only locally, so it is deleted; an empty
                // server response therefore deletes every stored policy.
                unitOfWork.Policies.DeleteRange(policiesOnDatabase);

                // Adds, updates and deletes from this loop are committed together, before the
                // obsolete filters are removed.
                unitOfWork.Commit();

                _logger.Debug($"Removendo {policyFiltersForDelete.Count} filtros obsoletos do banco de dados.");
                // Runs after Commit, so the updated policies are saved before the filters they
                // held earlier are deleted.
                unitOfWork.Policies.DeletePolicyFilters(policyFiltersForDelete);
            }

            _agentSdkManager.LogInformation($"Policy sync with portal 360 successfully completed.");
            _logger.Info("Sincronia de políticas com o portal 360 concluída com sucesso.");
        }

        /// <summary>
        /// Same pattern as the policies overload: mark the PolicyMembers step on the execution
        /// info, then run the sync.
        /// </summary>
        public void SynchronizePolicyMembers(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.PolicyMembers);

            SynchronizePolicyMembers();
        }

        /// <summary>
        /// Delta sync: only members changed or removed on the server since the stored last sync
        /// date are fetched and applied.
        /// </summary>
        public void SynchronizePolicyMembers()
        {
            _agentSdkManager.LogInformation("Starting sync of policy members with portal 360.");
            _logger.Info("Iniciando sincronia de membros de políticas com o portal 360.");

            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");

            // Read from the Parameters table on every run, so changing that parameter affects the
            // next sync without a restart.
            int pageSize = GetPolicyMembersSyncPageSize();

            string token = _identityService.GetToken();

            // The stored date bounds the server query, so only changes after it are returned.
            DateTime lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.PolicyMembersLastSyncDate);

            _logger.Info("Buscando membros de política no servidor.");

            ServerChangesReport<PolicyMember, int> serverChangesReport = _policiesApiService.GetPolicyMembers(lastSyncDate, pageSize, token);

            _logger.Info($"Quantidade de membros de política alterados no servidor: {serverChangesReport.ChangedItems.Count}.");
            _agentSdkManager.LogInformation($"Number of policy members changed on the server: {serverChangesReport.ChangedItems.Count}.");

            _logger.Info($"Quantidade de membros de política removidos no servidor: {serverChangesReport.RemovedItems.Count}.");
            _agentSdkManager.LogInformation($"Number of policy members removed on the server: {serverChangesReport.RemovedItems.Count}.");

            // ReportDate is the server's timestamp for this change set, and it becomes the next
            // lastSyncDate.
            _logger.Debug($"ServerChanges ReportDate: {serverChangesReport.ReportDate.ToString("yyyy/MM/dd HH:mm:ss")}.");

            // Loaded using both changed and removed keys, so this one list serves both the save
            // step and the delete step.
            List<PolicyMember> policyMembersFromDb = GetPolicyMembersFromDatabase(serverChangesReport);

            _logger.Info($"Quantidade de membros de política encontrados no banco de dados: {policyMembersFromDb.Count}.");

            // All policies are loaded, unlike the other lookups, which only fetch entities
            // referenced by the changed members.
            List<Policy> policiesFromDb = GetPoliciesFromDatabase();

            List<User> usersFromDb = GetUsersFromDatabase(serverChangesReport);

            List<Printer> printersFromDb = GetPrintersFromDatabase(serverChangesReport);

            List<UserGroup> userGroupsFromDb = GetUserGroupsFromDatabase(serverChangesReport);

            List<PrinterCostGroup> printerCostGroupsFromDb = GetPrinterCostGroupFromDatabase(serverChangesReport);

            _logger.Info("Persistindo membros de política no banco de dados.");

            // Saving comes before deleting; both use the same member snapshot loaded earlier, so
            // neither step sees the other's writes.
            SavePolicyMembers(serverChangesReport.ChangedItems, policyMembersFromDb, policiesFromDb, usersFromDb, printersFromDb, userGroupsFromDb, printerCostGroupsFromDb);

            DeletePolicyMembers(serverChangesReport.RemovedItems, policyMembersFromDb);

            // Saved only after both save and delete return. If either throws, the old date stays
            // stored and the next run fetches the same changes again.
            _lastSyncService.SaveLastSyncDate(ParameterType.PolicyMembersLastSyncDate, serverChangesReport.ReportDate);

            _agentSdkManager.LogInformation("Sync of portal 360 policy members completed successfully.");
            _logger.Info("Sincronia de membros de política do portal 360 concluída com sucesso.");
        }

        /// <summary>
        /// Uses a single unit of work and one DeleteAll call on the policies repository; no server
        /// call is made.
        /// </summary>
        public void RemoveAll()
        {
            _logger.Info("Removendo todas as políticas e entidades derivadas do banco de dados.");

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                unitOfWork.Policies.DeleteAll();

            _logger.Info("Remoção concluída com sucesso.");
        }

        /// <summary>
        /// Only changed members whose PrimaryKeyDC is not already in policyMembersFromDb are
        /// inserted; members already present are left as they are.
        /// </summary>
        private void SavePolicyMembers(List<PolicyMember> changedItems, List<PolicyMember> policyMembersFromDb, List<Policy> policiesFromDb, List<User> usersFromDb, List<Printer> printersFromDb, List<UserGroup> userGroupsFromDb, List<PrinterCostGroup> printerCostGroupsFromDb)
        {
            _logger.Info($"Persistindo {changedItems.Count} membros de política no banco de dados.");

            List<PolicyMember> policyMembersForAdd = new List<PolicyMember>();

            foreach (PolicyMember policyMember in changedItems)
            {
                // Matching is by PrimaryKeyDC against the snapshot loaded before any writes in
                // this run.
                PolicyMember policyMemberFromDb = policyMembersFromDb.Find(pm => pm.PrimaryKeyDC.Equals(policyMember.PrimaryKeyDC));
                if (policyMemberFromDb == null)
                {
                    _logger.Debug($"Adicionando membro: {policyMember.PrimaryKeyDC}.");
                    // Throws SynchronizationException if a referenced user, printer, user group or
                    // printer cost group is not stored locally, which aborts the whole member sync
                    // before any insert.
                    PolicyMember policyMemberWithDependencies = GetPolicyMemberWithDependencies(policyMember, policiesFromDb, usersFromDb, printersFromDb, userGroupsFromDb, printerCostGroupsFromDb);
                    policyMembersForAdd.Add(policyMemberWithDependencies);
                }
            }

            _logger.Info($"Membros de política para adicionar: {policyMembersForAdd.Count}.");
            // An empty list skips opening a unit of work and the bulk call.
            if (policyMembersForAdd.Any())
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                    unitOfWork.PolicyMembers.AddBulk(policyMembersForAdd);
            }
        }

        /// <summary>
        /// Removed keys that have no local match are skipped, so deleting an already absent member
        /// is a no-op.
        /// </summary>
        private void DeletePolicyMembers(List<int> removedItems, List<PolicyMember> policyMembersFromDb)
        {
            _logger.Info($"Removendo {removedItems.Count} membros de política do banco de dados.");

            List<PolicyMember> policyMembersForDelete = new List<PolicyMember>();

            foreach (int policyMemberPrimaryKeyDCToRemove in removedItems)
            {
                // The removed items are plain PrimaryKeyDC ints, so they are resolved to entities
                // from the snapshot before DeleteBulk.
                PolicyMember policyMemberFromDb = policyMembersFromDb.Find(pm => pm.PrimaryKeyDC.Equals(policyMemberPrimaryKeyDCToRemove));
                if (policyMemberFromDb != null)
                {
                    _logger.Debug($"Removendo membro: {policyMemberFromDb.PrimaryKeyDC}.");
                    policyMembersForDelete.Add(policyMemberFromDb);
                }
            }

            _logger.Info($"Membros de política para remover: {policyMembersForDelete.Count}.");
            // As in SavePolicyMembers, no unit of work is opened when there is nothing to delete.
            if (policyMembersForDelete.Any())
            {
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                    unitOfWork.PolicyMembers.DeleteBulk(policyMembersForDelete);
            }
        }

        /// <summary>
        /// Mutates and returns the same instance, replacing each referenced object that came from
        /// the server with the database entity matched on PrimaryKeyDC, so the bulk insert links to
        /// existing rows.
        /// </summary>
        private PolicyMember GetPolicyMemberWithDependencies(PolicyMember policyMember, List<Policy> policiesFromDb, List<User> usersFromDb, List<Printer> printersFromDb, List<UserGroup> userGroupsFromDb, List<PrinterCostGroup> printerCostGroupsFromDb)
        {
            //Policy
            policyMember.Policy = policiesFromDb.Find(p => p.PrimaryKeyDC.Equals(policyMember.PolicyPrimaryKeyDC));

            //UserPolicyMember
            UserPolicyMember userPolicyMember = policyMember as UserPolicyMember;
            // The type checks run in order and the first match wins. A member matching none of the
            // five types is returned with only its Policy set.
            if (userPolicyMember != null)
            {
                // The lookup reads the incoming User's key and then assigns the found entity, or
                // null, back to the same property.
                userPolicyMember.User = usersFromDb.Find(u => u.PrimaryKeyDC.Equals(userPolicyMember.User.PrimaryKeyDC));
                if (userPolicyMember.User == null)
                    throw new SynchronizationException("User policy member is not synchronized.");
            }
            else
            {
                //PrinterPolicyMember
                PrinterPolicyMember printerPolicyMember = policyMember as PrinterPolicyMember;
                if (printerPolicyMember != null)
                {
                    printerPolicyMember.Printer = printersFromDb.Find(p => p.PrimaryKeyDC.Equals(printerPolicyMember.Printer.PrimaryKeyDC));
                    // The thrown message names the unsynchronized dependency, which points to the
                    // entity sync that must run before policy members.
                    if (printerPolicyMember.Printer == null)
                        throw new SynchronizationException("Printer policy member is not synchronized.");
                }
                else
                {
                    //UserGroupPolicyMember
                    UserGroupPolicyMember userGroupPolicyMember = policyMember as UserGroupPolicyMember;
                    if (userGroupPolicyMember != null)
                    {
                        // The user group must already be stored locally; it is resolved from the
                        // list built by GetUserGroupsFromDatabase.
                        userGroupPolicyMember.UserGroup = userGroupsFromDb.Find(ug => ug.PrimaryKeyDC.Equals(userGroupPolicyMember.UserGroup.PrimaryKeyDC));
                        if (userGroupPolicyMember.UserGroup == null)
                            throw new SynchronizationException("User group policy member is not synchronized.");
                    }
                    else
                    {
                        //PrinterCostGroupPolicyMember
                        PrinterCostGroupPolicyMember printerCostGroupPolicyMember = policyMember as PrinterCostGroupPolicyMember;
                        if (printerCostGroupPolicyMember != null)
                        {
                            // Printer cost groups are resolved from the list built by
                            // GetPrinterCostGroupFromDatabase.
                            printerCostGroupPolicyMember.PrinterCostGroup = printerCostGroupsFromDb.Find(pc => pc.PrimaryKeyDC.Equals(printerCostGroupPolicyMember.PrinterCostGroup.PrimaryKeyDC));
                            if (printerCostGroupPolicyMember.PrinterCostGroup == null)
                                throw new SynchronizationException("Printer group policy member is not synchronized.");
                        }
                        else
                        {
                            //UserOnPrinterPolicyMember
                            UserOnPrinterPolicyMember userOnPrinterPolicyMember = policyMember as UserOnPrinterPolicyMember;
                            if (userOnPrinterPolicyMember != null)
                            {
                                // This member type needs two lookups, and the check afterwards
                                // rejects the member if either one fails.
                                userOnPrinterPolicyMember.Printer = printersFromDb.Find(up => up.PrimaryKeyDC.Equals(userOnPrinterPolicyMember.Printer.PrimaryKeyDC));
                                userOnPrinterPolicyMember.User = usersFromDb.Find(up => up.PrimaryKeyDC.Equals(userOnPrinterPolicyMember.User.PrimaryKeyDC));
                                // Both references are resolved before the check, so the error
                                // message does not say which of the two is missing.
                                if (userOnPrinterPolicyMember.Printer == null || userOnPrinterPolicyMember.User == null)
                                    throw new SynchronizationException("Either printer or user policy member is not synchronized.");
                            }
                        }
                    }
                }
            }

            // The caller adds this same instance to the insert list.
            return policyMember;
        }

        /// <summary>
        /// Each helper disposes its unit of work on return; the returned list is what the save step
        /// uses to resolve policies.
        /// </summary>
        private List<Policy> GetPoliciesFromDatabase()
        {
            _logger.Info("Buscando políticas no banco de dados.");

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.Policies.RetrieveAll();
        }

        /// <summary>
        /// Collects the cost group keys of changed members, deduplicates them and loads the
        /// matching groups.
        /// </summary>
        private List<PrinterCostGroup> GetPrinterCostGroupFromDatabase(ServerChangesReport<PolicyMember, int> serverChangesReport)
        {
            _logger.Info("Buscando grupos de custo de impressoras no banco de dados.");

            List<int> policyMembersPrimaryKeyDCToGet = new List<int>();
            // Example: three changed members pointing at cost groups 4, 4 and 9 produce keys
            // [4,4,9], which Distinct reduces to 4 and 9.
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(pc => pc is PrinterCostGroupPolicyMember).Cast<PrinterCostGroupPolicyMember>().Select(pc => pc.PrinterCostGroup.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(pc => false).Cast<PrinterCostGroupPolicyMember>().Select(pc => pc.PrinterCostGroup.PrimaryKeyDC));

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.PrinterCostGroups.RetrieveManyByPrimaryKeyDC(policyMembersPrimaryKeyDCToGet.Distinct()).ToList();
        }

        /// <summary>
        /// User group keys come only from changed UserGroupPolicyMember items.
        /// </summary>
        private List<UserGroup> GetUserGroupsFromDatabase(ServerChangesReport<PolicyMember, int> serverChangesReport)
        {
            _logger.Info("Buscando grupos de usuário no banco de dados.");

            List<int> policyMembersPrimaryKeyDCToGet = new List<int>();
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(ug => ug is UserGroupPolicyMember).Cast<UserGroupPolicyMember>().Select(ug => ug.UserGroup.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(p => false).Cast<UserGroupPolicyMember>().Select(ug => ug.UserGroup.PrimaryKeyDC));

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.UserGroups.RetrieveManyByPrimaryKeyDC(policyMembersPrimaryKeyDCToGet.Distinct().ToList()).ToList();
        }

        /// <summary>
        /// The key list joins changed keys and removed keys, and Distinct stops a key that appears
        /// in both from being queried twice.
        /// </summary>
        private List<PolicyMember> GetPolicyMembersFromDatabase(ServerChangesReport<PolicyMember, int> serverChangesReport)
        {
            _logger.Info("Buscando membros de política no banco de dados.");

            List<int> policyMembersPrimaryKeyDCToGet = new List<int>();
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Select(pm => pm.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems);

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.PolicyMembers.RetrieveManyByPrimaryKeyDC(policyMembersPrimaryKeyDCToGet.Distinct().ToList()).ToList();
        }

        /// <summary>
        /// Printer keys come from both PrinterPolicyMember and UserOnPrinterPolicyMember items, so
        /// one query serves both member types.
        /// </summary>
        private List<Printer> GetPrintersFromDatabase(ServerChangesReport<PolicyMember, int> serverChangesReport)
        {
            _logger.Info("Buscando impressoras no banco de dados.");

            List<int> policyMembersPrimaryKeyDCToGet = new List<int>();
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(p => p is PrinterPolicyMember).Cast<PrinterPolicyMember>().Select(p => p.Printer.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(p => false).Cast<PrinterPolicyMember>().Select(p => p.Printer.PrimaryKeyDC));

            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(up => up is UserOnPrinterPolicyMember).Cast<UserOnPrinterPolicyMember>().Select(up => up.Printer.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(up => false).Cast<UserOnPrinterPolicyMember>().Select(up => up.Printer.PrimaryKeyDC));

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.Printers.RetrieveManyByPrimaryKeyDC(policyMembersPrimaryKeyDCToGet.Distinct().ToList()).ToList();
        }

        /// <summary>
        /// User keys come from both UserPolicyMember and UserOnPrinterPolicyMember items; Distinct
        /// collapses a user referenced by both.
        /// </summary>
        private List<User> GetUsersFromDatabase(ServerChangesReport<PolicyMember, int> serverChangesReport)
        {
            _logger.Info("Buscando usuários no banco de dados.");

            List<int> policyMembersPrimaryKeyDCToGet = new List<int>();
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(u => u is UserPolicyMember).Cast<UserPolicyMember>().Select(u => u.User.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(up => false).Cast<UserOnPrinterPolicyMember>().Select(up => up.User.PrimaryKeyDC));

            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.ChangedItems.Where(up => up is UserOnPrinterPolicyMember).Cast<UserOnPrinterPolicyMember>().Select(up => up.User.PrimaryKeyDC));
            policyMembersPrimaryKeyDCToGet.AddRange(serverChangesReport.RemovedItems.Where(u => false).Cast<UserPolicyMember>().Select(u => u.User.PrimaryKeyDC));

            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
                return unitOfWork.Users.RetrieveManyByPrimaryKeyDC(policyMembersPrimaryKeyDCToGet.Distinct().ToList(), false, false).ToList();
        }

        /// <summary>
        /// int.Parse throws FormatException if the stored value is not an integer, which stops the
        /// member sync before the server is called.
        /// </summary>
        private int GetPolicyMembersSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de PolicyMembers no banco de dados.");
            // The value is assigned inside the using block, so it is declared here to be returned
            // after the unit of work is disposed.
            int pageSize = 0;
            using (IHost360UnitOfWork unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                pageSize = int.Parse(unitOfWork.Parameters.Retrieve(ParameterType.PolicyMembersSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", pageSize);
            }

            return pageSize;
        }
    }
}
