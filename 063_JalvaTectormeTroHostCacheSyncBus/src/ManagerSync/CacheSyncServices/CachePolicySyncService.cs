/*
 * Synchronises the policy cache and, in a fixed order, the caches that depend on policies.
 * ExecuteSync fetches and parses cache 12, then first deletes any local policy missing from the
 * new list, together with its feature parameters, members, message and behavior parameters. After
 * that it runs the message and behavior-parameter sync services, upserts the policies by ID, and
 * then runs the feature-parameter and member sync services. The nested services get the same
 * token, and any exception they throw reaches this method's catch blocks, so this run is marked
 * Canceled or Failed too. The state identifier is saved only after all nested runs return.
 */
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePolicySyncService : CacheSyncService
    {
        //Defina o id do cache conforme tabela CacheState.cs
        private const int CACHE_ID = 12;

        //Defina o nome do cache conforme tabela CacheState.cs
        private const string CACHE_NAME = "CachePolicies";
        /// <summary>
        /// All five repositories live as long as the instance; every one except _repositorioPolicy
        /// is used only by CleanPolicies.
        /// </summary>
        private IRepositorioPolicy _repositorioPolicy;
        private IRepositorioPolicyFeatureParameter _repositorioPolicyFeatureParameter;
        private IRepositorioPolicyMember _repositorioPolicyMember;
        private IRepositorioPolicyMessage _repositorioPolicyMessage;
        private IRepositorioPolicyBehaviorParameter _reopositorioPolicyBehaviorParameter;
 
        public CachePolicySyncService()
        {
            _repositorioPolicy = new RepositorioAdoPolicy();
            _repositorioPolicyFeatureParameter = new RepositorioAdoPolicyFeatureParameter();
            _repositorioPolicyMember = new RepositorioAdoPolicyMember();
            _repositorioPolicyMessage = new RepositorioAdoPolicyMessage();
            _reopositorioPolicyBehaviorParameter = new RepositorioAdoPolicyBehaviorParameter();
        }
        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that either catch block can record the final status; when it
            // is null, no status is written.
            CacheSyncExecutionInfo executionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            //Inicio Sincronia
            try
            {
                if (executionInfo != null)
                {
                    base.logger.Info("Atualizando status de sincronia no banco de dados.");
                    executionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                CheckForCancelationRequested(token);

                SyncUpdateData syncUpdateData = new SyncUpdateData();

                string stateIdentifier = string.Empty;
                string data = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out stateIdentifier);
                List<Policy> objectList = (List< Policy >)ParseFactory.CreateParse(CACHE_ID).Parse(data);

                CheckForCancelationRequested(token);

                logger.Info(String.Format("Realizando limpeza de policies"));
                // Cleanup runs before any upsert and uses the just-parsed list as the set of
                // policy IDs to keep.
                CleanPolicies(objectList);

                logger.Info(String.Format("Atualizando PolicyMessages"));
                // Messages and behavior parameters are synced before the policies are written;
                // feature parameters and members are synced after.
                new CachePolicyMessageSyncService().ExecuteSync(token);

                logger.Info(String.Format("Atualizando BehaviorParameters"));
                new CachePolicyBehaviorParameterSyncService().ExecuteSync(token);

                logger.Info(String.Format("Atualizando informações de policies"));                

                foreach (Policy item in objectList)
                {                    
                    // Upsert by PolicyID: an ID that is not found is inserted, and an existing one
                    // is updated.
                    if (_repositorioPolicy.Retrieve(item.PolicyID) == null)
                        _repositorioPolicy.Insert(item);
                    else
                        _repositorioPolicy.Update(item);
                }

                logger.Info(String.Format("Atualizando FeatureParameters"));
                new CachePolicyFeatureParameterSyncService().ExecuteSync(token);

                logger.Info(String.Format("Atualizando PolicyMembers"));
                new CachePolicyMemberSyncService().ExecuteSync(token);

                // Reached only after all four nested syncs return, so a failure in any of them
                // leaves this cache's identifier unsaved.
                SaveLastId(stateIdentifier, CACHE_NAME);

                if (executionInfo != null)
                {
                    base.logger.Info("Atualizando status de sincronia no banco de dados.");
                    executionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }
            }
            catch (OperationCanceledException ex)
            {
                if (executionInfo != null)
                {
                    executionInfo.UpdateStatus(CacheSyncStatus.Canceled, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                logger.DebugFormat("Sincronia cancelada: {0}", ex.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (executionInfo != null)
                {
                    executionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(executionInfo);
                }

                logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Observação: objectList já representa a lista nova que esta chegando do MPS
        /// em paralelo é preciso passar pelas policies do sistema de pontos para vê as que são removiadas
        /// e remover de todas as suas aparições
        /// 
        /// Nesse ponto dos procedimentos as App Policys não retornaram, apenas o GateWayPolicy
        /// </summary>
        /// <param name="objectList"></param>
        private void CleanPolicies(List <JalvaTec.tormeTro.Host.Cache.Business.Policy > objectList)
        {
            // Example: stored IDs {1,2,3} and incoming IDs {2,3,4} remove only policy 1 here;
            // policy 4 is added later by the upsert loop in ExecuteSync.
            List<int> newPolicyIdList = objectList.Select(policy => policy.PolicyID).ToList();
            List<int> oldPolicyIdList = _repositorioPolicy.RetrieveAll().Select(policy => policy.PolicyID).ToList();

            foreach (int oldPolicyId in oldPolicyIdList)
            {
                //Pega as do sistema de pontos que não estão mais chegando do MPS
                if (!newPolicyIdList.Contains(oldPolicyId))
                {
                    //Remove por policyId os FeatureParameters,PolicyMembers e Policy
                    _repositorioPolicyFeatureParameter.RemoveByPolicyId(oldPolicyId);
                    // Dependent rows are removed before the policy row itself.
                    _repositorioPolicyMember.RemoveByPolicyId(oldPolicyId);

                    // The message ID is read before the policy row is deleted, because here it can
                    // only be reached through the stored policy.
                    int policyMessageId = _repositorioPolicy.Retrieve(oldPolicyId).PolicyMessage.PolicyMessageID;
                    _repositorioPolicy.RemoveByPolicyId(oldPolicyId);

                    //Remove por policyId a PolicyMessage que era utilizada no Policy
                    _repositorioPolicyMessage.RemoveById(policyMessageId);
                    // Behavior parameters are removed last, after the policy and its message are
                    // gone.
                    _reopositorioPolicyBehaviorParameter.RemoveByPolicyId(oldPolicyId);
                }
            }
        }
    }
}
