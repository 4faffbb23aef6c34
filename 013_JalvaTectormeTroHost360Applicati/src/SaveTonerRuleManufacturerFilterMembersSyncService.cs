/*
 * Mirrors the manufacturer-filter members of toner saving rules from the 360 portal into the local
 * database. SyncMembers gets an identity token and asks the API for changes since the stored last
 * sync date, using a page size read from the parameters table. It then loads the local members
 * touched by the report and every local rule. Changed items are inserted or updated and removed
 * items are deleted, each batch in its own unit of work. Only after both writes succeed does the
 * report date become the new last sync date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class SaveTonerRuleManufacturerFilterMembersSyncService : ISaveTonerRuleManufacturerFilterMembersSyncService
    {
        private readonly ISaveTonerRulesApiService _saveTonerRulesApiService;
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly ILastSyncService _lastSyncService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Each step is logged twice: here, under the member-sync log type, and through the agent
        /// SDK manager.
        /// </summary>
        private readonly Logger _logger;

        public SaveTonerRuleManufacturerFilterMembersSyncService(ISaveTonerRulesApiService saveTonerRulesApiService,
            ILastSyncService lastSyncService,
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IIdentityService identityService,
            IAgentsSdkManager agentSdkManager)
        {
            _saveTonerRulesApiService = saveTonerRulesApiService;
            _lastSyncService = lastSyncService;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;

            _logger = Logger.GetLogger(LogType.SaveToner360MemberSync);
        }

        /// <summary>
        /// Records the rule-members step on the shared execution info, then runs the same sync as
        /// the parameterless overload.
        /// </summary>
        public void SyncMembers(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.SaveTonerRuleMembers);
            SyncMembers();
        }

        public void SyncMembers()
        {
            _agentSdkManager.LogInformation("Starting sync of filters by manufacturer member of the toner saving rules with portal 360.");

            _logger.Info("Iniciando sincronia de filtros por fabricante membro das regras de economia de toner com o portal 360.");
            var identityToken = _identityService.GetToken();
            var manufacturerFilterServerChangesReport = GetManufacturerFilterMembers(identityToken);
            _logger.Info($"Quantidade de filtros modificados no servidor: {manufacturerFilterServerChangesReport.ChangedItems.Count}");
            _agentSdkManager.LogInformation($"Number of filters modified on the server: {manufacturerFilterServerChangesReport.ChangedItems.Count}.");

            _logger.Info($"Quantidade de filtros removidos no servidor: {manufacturerFilterServerChangesReport.RemovedItems.Count}");
            _agentSdkManager.LogInformation($"Number of filters removed on the server: {manufacturerFilterServerChangesReport.RemovedItems.Count}.");

            // One query covers both changed and removed keys, so the save and delete steps share
            // the same snapshot of local members.
            var membersFromDB = GetManufacturerFilterRuleMembersFromDb(manufacturerFilterServerChangesReport);
            var rulesFromDB = GetRulesFromDb();

            // Save runs before delete on the same snapshot. If a key is both changed and removed
            // and exists locally, it is updated and then deleted. If it does not exist locally, it
            // is inserted and left in place, because the delete step only searches the earlier
            // snapshot.
            SaveManufacturerFilterMembers(manufacturerFilterServerChangesReport, membersFromDB, rulesFromDB);
            DeleteManufacturerFilterMembers(manufacturerFilterServerChangesReport, membersFromDB);

            // This line is reached only if nothing above threw, so a failed run leaves the old
            // date and the next run asks again from it. The server's report date is stored, not
            // the local clock.
            _lastSyncService.SaveLastSyncDate(ParameterType.SaveTonerRuleManufacturerFilterMembersLastSyncDate, manufacturerFilterServerChangesReport.ReportDate);

            _agentSdkManager.LogInformation("Sync of filters by manufacturer member of the toner saving rules with portal 360 completed.");

            _logger.Info("Sincronia de filtros por fabricante membro das regras de economia de toner com o portal 360 concluída.");
        }

        private void SaveManufacturerFilterMembers(ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> manufacturerFilterServerChangesReport, List<SaveTonerRuleManufacturerFilterMember> membersFromDB, List<SaveTonerRule> rulesFromDB)
        {
            _logger.Info("Salvando filtros modificados no banco de dados.");
            var membersToInclude = new List<SaveTonerRuleManufacturerFilterMember>();

            var membersToUpdate = new List<SaveTonerRuleManufacturerFilterMember>();
            foreach (var saveTonerRuleMember in manufacturerFilterServerChangesReport.ChangedItems)
            {
                // Matching is by the server-side PrimaryKeyDC, using a linear search of the
                // snapshot for each changed item.
                var memberFromDb = membersFromDB.Find(m => m.PrimaryKeyDC == saveTonerRuleMember.PrimaryKeyDC);
                if (memberFromDb == null)
                {
                    _logger.Debug($"Adicionando membro {saveTonerRuleMember.PrimaryKeyDC} à regra {saveTonerRuleMember.Rule.PrimaryKeyDC}.");
                    var loadedMember = LoadDependenciesFromManufacturerFilterMember(saveTonerRuleMember, rulesFromDB);
                    membersToInclude.Add(loadedMember);
                    continue;
                }

                // Members that already match the server copy are skipped, so they cause no write.
                if (memberFromDb.IsEqual(saveTonerRuleMember))
                {
                    continue;
                }

                _logger.Debug($"Atualizando informações do filtro {saveTonerRuleMember.PrimaryKeyDC} na regra {saveTonerRuleMember.Rule.PrimaryKeyDC}.");
                // Server values are copied onto the entity loaded from the database, and that
                // entity, not the server object, goes into the update batch.
                saveTonerRuleMember.CopyTo(memberFromDb);
                membersToUpdate.Add(memberFromDb);
            }

            _logger.Info("Persistindo modificações.");
            // A single unit of work handles both batches. Empty batches are skipped, but this unit
            // of work is opened even when both are empty.
            using (var db = _host360UnitOfWorkFactory.Create())
            {
                if (membersToInclude.Any())
                {
                    db.SaveTonerRuleManufacturerFilterMembers.AddBulk(membersToInclude);
                }

                if (membersToUpdate.Any())
                {
                    db.SaveTonerRuleManufacturerFilterMembers.UpdateBulk(membersToUpdate);
                }
            }
        }

        private void DeleteManufacturerFilterMembers(ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> manufacturerFilterServerChangesReport, List<SaveTonerRuleManufacturerFilterMember> membersFromDB)
        {
            _logger.Info("Removendo filtros das regras.");

            var membersToRemove = new List<SaveTonerRuleManufacturerFilterMember>();
            foreach (var primaryKeyDCToRemove in manufacturerFilterServerChangesReport.RemovedItems)
            {
                // RemovedItems holds only the integer keys, so the local entity is looked up in
                // the snapshot to get something deletable.
                var memberToRemove = membersFromDB.Find(pm => pm.PrimaryKeyDC == primaryKeyDCToRemove);
                if (memberToRemove != null)
                {
                    _logger.Debug($"Removendo membro {primaryKeyDCToRemove}.");
                    membersToRemove.Add(memberToRemove);
                    continue;
                }

                // Keys the database no longer has are tolerated and only logged.
                _logger.Debug($"Membro {primaryKeyDCToRemove} já não existe no banco de dados.");
            }

            _logger.Info("Persistindo modificações.");
            // Unlike the save step, no unit of work is opened when there is nothing to delete.
            if (membersToRemove.Any())
            {
                using (var db = _host360UnitOfWorkFactory.Create())
                {
                    db.SaveTonerRuleManufacturerFilterMembers.DeleteBulk(membersToRemove);
                }
            }
        }

        private ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> GetManufacturerFilterMembers(string identityToken)
        {
            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
            var pageSize = GetRuleMembersSyncPageSize();

            // The stored last sync date and the page size are passed unchanged to the API service,
            // which returns both changed items and removed keys.
            var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.SaveTonerRuleManufacturerFilterMembersLastSyncDate);

            _logger.Info("Buscando membros no servidor.");
            return _saveTonerRulesApiService.GetManufacturerFilterRuleMembers(lastSyncDate, pageSize, identityToken);
        }

        private SaveTonerRuleManufacturerFilterMember LoadDependenciesFromManufacturerFilterMember(SaveTonerRuleManufacturerFilterMember saveTonerRuleMember, List<SaveTonerRule> rulesFromDB)
        {
            _logger.Debug("Carregando dependências.");
            // Replaces the server-supplied rule reference with the local rule that has the same
            // PrimaryKeyDC. A missing rule throws SynchronizationException while batches are still
            // being collected. No member is written in that case and the last sync date is not
            // advanced.
            saveTonerRuleMember.Rule = rulesFromDB.Find(r => r.PrimaryKeyDC == saveTonerRuleMember.Rule.PrimaryKeyDC);
            if (saveTonerRuleMember.Rule == null)
            {
                throw new SynchronizationException("Save toner rule is not synchronized.");
            }

            return saveTonerRuleMember;
        }

        private List<SaveTonerRuleManufacturerFilterMember> GetManufacturerFilterRuleMembersFromDb(ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> serverChangesReport)
        {
            _logger.Info("Buscando membros no banco de dados.");
            var primaryKeyDCs = new List<int>();
            // For example, changed keys 5 and 7 with removed keys 7 and 9 give a list of 5, 7, 7,
            // 9, which Distinct reduces to a query for 5, 7 and 9.
            primaryKeyDCs.AddRange(serverChangesReport.ChangedItems.Select(i => i.PrimaryKeyDC));
            primaryKeyDCs.AddRange(serverChangesReport.RemovedItems);
            using (var db = _host360UnitOfWorkFactory.Create())
            {
                // The returned entities are used by the save and delete steps after this unit of
                // work has been disposed.
                return db.SaveTonerRuleManufacturerFilterMembers.RetrieveManyByPrimaryKeyDC(primaryKeyDCs.Distinct().ToList());
            }
        }

        private int GetRuleMembersSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da " +
                          "chamada de sincronia de filtros membros das regras " +
                          "de economia de toner no banco de dados.");

            int pageSize = 0;

            using (var db = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                var parameter = db.Parameters.Retrieve(ParameterType.SaveTonerRuleManufacturerFilterMembersSyncPageSize);
                // int.Parse throws on text that is not an integer, which stops the sync before the
                // API is called.
                pageSize = int.Parse(parameter.ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", pageSize);
            }

            return pageSize;
        }

        private List<SaveTonerRule> GetRulesFromDb() 
        {
            _logger.Info("Buscando regras no banco de dados.");
            using (var db = _host360UnitOfWorkFactory.Create())
            {
                // Every rule is loaded, however few the report's new members refer to, so
                // LoadDependenciesFromManufacturerFilterMember can resolve them in memory.
                return db.SaveTonerRules.RetrieveAll();
            }
        }
    }
}
