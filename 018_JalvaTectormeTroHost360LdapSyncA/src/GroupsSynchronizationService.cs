/*
 * Builds and stores the difference between the groups an LDAP searcher finds on a domain
 * controller and the groups cached for that domain. GetSynchronizedGroups only reads: it matches
 * groups by name, assigns IDs to new ones and returns a GroupsSyncResult without writing anything.
 * Callers then pass that result to SaveAddedGroups and SaveRemovedGroups to persist it.
 * GetSynchronizedGroups also keeps the searcher's base DNs with errors in a field that
 * GetBasesDNWithError returns, so that getter reflects the last sync run on this instance.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Threading;
using System;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application {
    public class GroupsSynchronizationService : IGroupsSynchronizationService {

        private readonly Logger _logger;
        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly IGroupsLdapSearcher _groupsLdapSearcher;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Set only by GetSynchronizedGroups, null until it has run, and replaced by each run.
        /// </summary>
        private List<string> _basesDNWithError;

        public GroupsSynchronizationService(ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory, IGroupsLdapSearcher groupsLdapSearcher, IAgentsSdkManager agentSdkManager) {
            _groupsLdapSearcher = groupsLdapSearcher;
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Debug);
        }

        public GroupsSyncResult GetSynchronizedGroups(DomainObject domain, DomainConnectionSettings domainConnectionSettings, CancellationToken cancellationToken) 
        {
            using (var ldapUnit = _ldapSyncCacheUnitOfWorkFactory.Create()) 
            {
                _logger.Info("Início do processo para gerar diferencial de grupos.");

                GroupsSyncResult groupsSyncResult = new GroupsSyncResult();

                _logger.Info("Buscando grupos no controlador de domínio.");
                List<Group> groupsInDomainController = _groupsLdapSearcher.SearchGroups(domainConnectionSettings);

                _logger.InfoFormat("Grupos encontrados no controlador de domínio: {0}", groupsInDomainController.Count);
                _agentSdkManager.LogInformation("Groups found on the domain controller: " + groupsInDomainController.Count);

                _basesDNWithError = _groupsLdapSearcher.GetBasesDNWithError();

                // Cancellation is checked between the expensive steps; it throws
                // OperationCanceledException and the using block still disposes the unit.
                CheckForCancelationRequested(cancellationToken);

                _logger.Info("Buscando grupos no banco de dados.");
                List<Group> groupsCacheGroups = ldapUnit.Groups.RetrieveAll(domain.DomainObjectID);
                _logger.InfoFormat("Grupos encontrados no banco de dados: {0}", groupsCacheGroups.Count);

                // The last used group ID is the counter for new groups; it is only read here, and
                // storing the advanced value is left to SaveAddedGroups.
                var lastGroupID = ldapUnit.Groups.GetLastID();
                _logger.DebugFormat("ID de controle de grupos: {0}", lastGroupID);

                CheckForCancelationRequested(cancellationToken);

                _logger.Info("Gerando diferencial de grupos.");

                foreach (var groupFromDomainController in groupsInDomainController) 
                {
                    _logger.DebugFormat("Buscando grupo no banco de dados. Grupo: {0}", groupFromDomainController.Name);
                    // Matching is by name only, ignoring case. A matched cached group is taken out
                    // of the working list, so whatever remains after the loop is no longer on the
                    // controller; if the controller returns two names that differ only by case,
                    // the first consumes the cached entry and the second is treated as new.
                    var groupInCache = groupsCacheGroups.Find(g => g.Name.Equals(groupFromDomainController.Name, System.StringComparison.InvariantCultureIgnoreCase));

                    if (groupInCache == null) {
                        _logger.Debug("Grupo não encontrado no banco de dados. Adicionando para lista de novos grupos.");
                        groupFromDomainController.Domain = domain;
                        // New groups get consecutive IDs after the last one: with lastGroupID 40
                        // and two new groups, they get 41 and 42, and GroupsLastID becomes 42.
                        groupFromDomainController.GroupID = ++lastGroupID;
                        groupsSyncResult.AddedGroups.Add(groupFromDomainController);
                        groupsSyncResult.CurrentGroups.Add(groupFromDomainController);
                    } else {
                        _logger.Debug("Grupo encontrado no banco de dados. Não irá para a sincronia diferencial.");
                        groupsCacheGroups.Remove(groupInCache);
                        // For a match the cached instance, with its stored GroupID, goes into
                        // CurrentGroups rather than the controller's copy.
                        groupsSyncResult.CurrentGroups.Add(groupInCache);
                    }
                }

                _logger.Info("Diferencial de grupos gerado com sucesso.");

                if (groupsCacheGroups.Count > 0) {
                    groupsSyncResult.RemovedGroups.AddRange(groupsCacheGroups);
                }

                groupsSyncResult.GroupsLastID = lastGroupID;

                _logger.InfoFormat("Grupos para adicionar: {0}", groupsSyncResult.AddedGroups.Count);
                _logger.InfoFormat("Grupos para remover: {0}", groupsSyncResult.RemovedGroups.Count);
                _logger.DebugFormat("ID de controle grupos após a sincronia: {0}", lastGroupID);
                _logger.Info("Fim do processo para gerar diferencial de grupos.");

                return groupsSyncResult;
            }
        }

        /// <summary>
        /// Does nothing for a null result or when no groups were added, so the stored last ID is
        /// then left unchanged. Otherwise the new last ID is set and committed before the groups
        /// are bulk-added.
        /// </summary>
        public void SaveAddedGroups(GroupsSyncResult groupsSyncResult) 
        {
            if (groupsSyncResult != null && groupsSyncResult.AddedGroups.Count > 0) {
                _logger.Info("Salvando grupos sincronizados no banco de dados.");
                using (var ldapUnit = _ldapSyncCacheUnitOfWorkFactory.Create()) {
                    _logger.DebugFormat("Salvar ID de sincronia de grupos no banco de dados. ID: {0}", groupsSyncResult.GroupsLastID);
                    ldapUnit.Groups.SetLastID(groupsSyncResult.GroupsLastID);
                    _logger.Debug("Commmit no banco de dados.");
                    ldapUnit.Commit();
                    _logger.Debug("ID de sincronia salvo com sucesso.");

                    _logger.Debug("Adicionando novos grupos no banco de dados.");
                    ldapUnit.Groups.AddBulk(groupsSyncResult.AddedGroups);
                    _logger.Debug("Grupos adicionados com sucesso.");
                    _logger.Info("Grupos salvos com sucesso.");
                }
            }
        }

        /// <summary>
        /// Does nothing for a null result or an empty removal list; otherwise the groups are
        /// removed in batches whose size is the IN_SqlOperationBatchSize parameter converted to an
        /// int.
        /// </summary>
        public void SaveRemovedGroups(GroupsSyncResult groupsSyncResult) {
            if (groupsSyncResult != null && groupsSyncResult.RemovedGroups.Count > 0) 
            {
                using (var ldapUnit = _ldapSyncCacheUnitOfWorkFactory.Create()) 
                {
                    var parameter = ldapUnit.Parameters.Retrieve(ParameterType.IN_SqlOperationBatchSize);
                    _logger.Debug("BatchSize: " + parameter.ParameterValue);

                    _logger.Debug("Removendo grupos no banco de dados.");
                    ldapUnit.Groups.RemoveBulk(groupsSyncResult.RemovedGroups, Convert.ToInt32(parameter.ParameterValue));
                    _logger.Debug("Grupos removidos com sucesso.");
                }
            }
        }

        public List<string> GetBasesDNWithError() {
            return _basesDNWithError;
        }

        private void CheckForCancelationRequested(CancellationToken token) {
            if (token.IsCancellationRequested) {
                _logger.Info("Sincronia cancelada.");
                throw new OperationCanceledException();
            }
        }

    }
}
