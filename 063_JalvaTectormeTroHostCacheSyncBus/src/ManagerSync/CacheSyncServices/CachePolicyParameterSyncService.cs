/*
 * Pulls the policy-parameter cache from the server sync data, upserts each entry by name into the
 * local repository, and copies two of those parameters into host-wide settings when the host
 * cannot rely on the server for them. ExecuteSync drives the run: it marks the last execution
 * record as Processing, fetches and parses the data for cache 17, upserts each item, and calls
 * SavePolicyParameterInHostDB for each one. It then stores the returned state identifier and marks
 * the record FinishedSuccessfully. The constructor builds a StatusApi from GetMPSServerAddress,
 * whose result depends on the configured server type. Cancellation and other errors set the record
 * to Canceled or Failed and are rethrown.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using tormeTro.Host.CacheSyncManager.Contracts;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.CacheSyncServices
{
    public class CachePolicyParameterSyncService : CacheSyncService
    {
        //Defina o id do cache conforme tabela CacheState.cs
        private const int CACHE_ID = 17;

        //Defina o nome do cache conforme tabela CacheState.cs
        private const string CACHE_NAME = "CachePoliciesParameters";
        /// <summary>
        /// Static, so it is shared by every instance; each constructor call replaces it with a
        /// client for the address computed at that moment.
        /// </summary>
        private static StatusApi _statusApi;
        private IRepositorioPolicyParameter _repositorioPolicyParameter;

        /// <summary>
        /// The status client's address is fixed when an instance is constructed, because
        /// GetMPSServerAddress reads Settings.ServerType only here.
        /// </summary>
        public CachePolicyParameterSyncService()
        {
            _repositorioPolicyParameter = new Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoPolicyParameter();
            // For server types other than Cloud and Hybrid the address stays empty; in that case
            // the Local test in SavePolicyParameterInHostDB comes first and short-circuits, so
            // this client is not queried.
            _statusApi = new StatusApi(GetMPSServerAddress());
        }

        //Contrato da inteface.
        public override void ExecuteSync(CancellationToken token)
        {
            // Read before the try so that both catch blocks can update it; a null record means the
            // run goes ahead without any status tracking.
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

                // Checked before the remote fetch and again after parsing; if it throws
                // OperationCanceledException, the first catch records Canceled instead of Failed.
                CheckForCancelationRequested(token);

                SyncUpdateData syncUpdateData = new SyncUpdateData();

                string stateIdentifier = string.Empty;
                // GetData returns the payload and, through the out parameter, the identifier that
                // SaveLastId stores at the end; a run that throws before that point never reaches
                // SaveLastId.
                string data = syncUpdateData.GetData(EnterpriseKey, CACHE_ID, out stateIdentifier);
                // The parser chosen by CACHE_ID must return a List of PolicyParameter; any other
                // type makes this cast throw InvalidCastException, which the general catch records
                // as Failed.
                List<Cache.Business.PolicyParameter> objectList = (List< Cache.Business.PolicyParameter >)ParseFactory.CreateParse(CACHE_ID).Parse(data);

                CheckForCancelationRequested(token);                

                logger.Info(String.Format("Atualizando informações de PolicyParameter"));                

                foreach (Cache.Business.PolicyParameter item in objectList)
                {                    
                    // Matching is by PolicyParameterName, not by an ID, so a name already stored
                    // is updated in place and an unseen name is inserted.
                    Cache.Business.PolicyParameter p_PolicyParameterCurrent = _repositorioPolicyParameter.RetrieveByName(item.PolicyParameterName);
                    if (p_PolicyParameterCurrent == null)
                        _repositorioPolicyParameter.Insert(item);
                    else
                        _repositorioPolicyParameter.Update(item);

                    // Called for every item, inserted or updated alike; only two parameter names
                    // have any effect there.
                    SavePolicyParameterInHostDB(item);
                }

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
        /// Metodo criado para que o Host possa saber antes do hostnativePrint como ira consultar o MPS antes para verificar se e preciso manter
        /// a aba de uso da impressora
        /// </summary>
        /// <param name="policyParameter"></param>
        private void SavePolicyParameterInHostDB(Cache.Business.PolicyParameter policyParameter)
        {
            // Only these two names are mirrored into host parameters; every other parameter
            // returns at once without touching the StatusApi.
            if (policyParameter.PolicyParameterName == "LocalInventoryEnabled" || policyParameter.PolicyParameterName == "InventoryTimeUpdate")
            {
                // The host copy is written when the server type is Local, when the status API
                // reports it is not working, or when it reports a version below 5; the || chain
                // stops at the first true test, so a Local host never calls the API.
                try
                {
                    //Caso é on-premisses faz a configuração das variáveis no Host.
                    if (Settings.ServerType == Host.Business.ServerSettings.ServerType.Local || !_statusApi.IsWorking() || _statusApi.GetVersion() < 5)
                    {
                        SaveUsbMonitorParameters(policyParameter);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is rethrown, so one failing parameter aborts the whole run and
                    // it is marked Failed.
                    logger.DebugFormat("Erro na sincronia {0}", ex.ToString());
                    throw;
                }
            }
        }

        //Cria as variáveis necessárias para o UsbReceiveManger
        private static void SaveUsbMonitorParameters(Cache.Business.PolicyParameter policyParameter)
        {
            // The value is turned into boolean text: exactly "1" gives "True", and any other
            // value, such as "0", "true" or null, gives "False".
            if (policyParameter.PolicyParameterName == "LocalInventoryEnabled")
            {
                Parameters.Set("UsbEnableCounter", policyParameter.PolicyParameterValue == "1" ? "True" : "False");
            }

            if (policyParameter.PolicyParameterName == "InventoryTimeUpdate")
            {
                // The interval is copied as received, with no validation or conversion.
                Parameters.Set("UsbSendTimeInterval", policyParameter.PolicyParameterValue);
            }
        }

        //Metodo responsavel por trazer o endereço do server do cloud ou hibrido.
        private string GetMPSServerAddress()
        {
            // Stays empty for any server type other than Cloud and Hybrid, since the switch has no
            // default branch.
            string address = string.Empty;

            switch (Settings.ServerType)
            {
                case Host.Business.ServerSettings.ServerType.Cloud:
                    address = Host.Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (Host.Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        address += Host.Business.ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
                    }
                    else
                    {
                        address += Host.Business.ServerSettings.CloudTormetro.OtherAddressCloud;
                    }
                    break;
                case Host.Business.ServerSettings.ServerType.Hybrid:
                    // Hybrid reads its own HTTPS and datacenter flags, but when the datacenter
                    // flag is set it appends the same built-in host as Cloud.
                    address = Host.Business.ServerSettings.HybridTormetro.IsUseHTTPSMPS ? "https://" : "http://";
                    if (Host.Business.ServerSettings.HybridTormetro.IsDatacenterJalvaTecMPS)
                    {
                        address += Host.Business.ServerSettings.URlsDatacenterJalvaTec.HostCloud_JalvaTec_Server;
                    }
                    else
                    {
                        address += Host.Business.ServerSettings.HybridTormetro.OtherAddressMPS;
                    }
                    
                    break;
            }

            return address;
        }
    }
}
