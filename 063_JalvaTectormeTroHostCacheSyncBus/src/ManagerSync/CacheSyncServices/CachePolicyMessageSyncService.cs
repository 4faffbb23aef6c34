/*
 * Applies a payload of policy messages fetched for this enterprise to the local cache. New
 * messages are inserted as received. Existing ones are updated with their own text or, when that
 * text is null or empty, with the value of a named policy parameter. Two repositories are used:
 * one for messages and one to read that parameter. Status is recorded on the run's record when
 * present, and errors are recorded and rethrown.
 */
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePolicyMessageSyncService : CacheSyncService
    {
        private const int CACHE_ID = 15;
        private const string CACHE_NAME = "CachePoliciesMessages";
        /// <summary>
        /// Name of the policy parameter whose value fills in an existing message that arrives with
        /// empty text.
        /// </summary>
        private const string POLICY_PARAMETER_NAME = "PrintPolicyDefaultAlertMessage";
        private IRepositorioPolicyMessage _repositorioAdoPolicyMessage;
        /// <summary>
        /// Used only for reading: RetrieveByName supplies the fallback text, and nothing is written
        /// through it.
        /// </summary>
        private IRepositorioPolicyParameter _repositorioAdoPolicyParameter;

        public CachePolicyMessageSyncService() : base()
        {
            _repositorioAdoPolicyMessage = new RepositorioAdoPolicyMessage();
            _repositorioAdoPolicyParameter = new RepositorioAdoPolicyParameter();
        }

        public override void ExecuteSync(CancellationToken token)
        {
            CacheSyncExecutionInfo syncExecutionInfo = cacheSyncExecutionInfoService.RetrieveLastStatusByType((CacheSyncType)CACHE_ID);

            try
            {
                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Processing);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }

                CheckForCancelationRequested(token);
                SyncUpdateData syncUpdateData = new SyncUpdateData();
                string lastIdentity = string.Empty;
                string syncData = syncUpdateData.GetData(this.EnterpriseKey, CACHE_ID, out lastIdentity);

                List<PolicyMessage> policiesMessages = (List<PolicyMessage>)ParseFactory.CreateParse(CACHE_ID).Parse(syncData);
                // Second check after parsing, so a cancel seen here stops the run before any
                // message is written.
                CheckForCancelationRequested(token);

                logger.Info("Atualizando informações de PolicyMessage");
                foreach (var policyMessage in policiesMessages)
                {
                    // New messages are inserted even when MessageText is empty; the fallback text
                    // applies only to messages already stored.
                    if (_repositorioAdoPolicyMessage.Retrieve(policyMessage.PolicyMessageID) == null)
                    {
                        _repositorioAdoPolicyMessage.Insert(policyMessage);
                    }
                    else if (!string.IsNullOrEmpty(policyMessage.MessageText))
                    {
                        _repositorioAdoPolicyMessage.Update(policyMessage);
                    }
                    else
                    {
                        // Looked up once per empty-text message inside the loop. Example: stored
                        // message 10 arrives with empty text and the parameter holds V, so
                        // MessageText becomes V and message 10 is updated.
                        PolicyParameter retrievePolicyParameter = _repositorioAdoPolicyParameter.RetrieveByName(POLICY_PARAMETER_NAME);

                        // With no such parameter, the stored message is left unchanged and the
                        // loop goes on without error.
                        if (retrievePolicyParameter != null)
                        {
                            policyMessage.MessageText = retrievePolicyParameter.PolicyParameterValue;
                            _repositorioAdoPolicyMessage.Update(policyMessage);
                        }
                    }
                }

                // Reached only when every message was handled without an exception.
                SaveLastId(lastIdentity, CACHE_NAME);

                if (syncExecutionInfo != null)
                {
                    logger.Info("Atualizando status de sincronia no banco de dados.");
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.FinishedSuccessfully);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
            }
            catch (OperationCanceledException e)
            {
                // Recorded as Canceled because this handler comes before the general one.
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled, e);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Sincronia cancelada: {0}", e.ToString());
                throw;
            }
            catch (Exception e)
            {
                if (syncExecutionInfo != null)
                {
                    syncExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, e);
                    cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                }
                logger.DebugFormat("Erro na sincronia {0}", e.ToString());
                throw;
            }
        }
    }
}
