/*
 * Runs one data synchronization with the 360 portal at a time per process, in the background, and
 * keeps its execution record saved as it goes. StartSync or StartFullSync creates and saves a
 * _360SyncExecutionInfo, then starts a task that runs SyncData: an optional cache reset,
 * authentication, the 360 object sync, then the legacy printer, physical-access and quota steps.
 * Each property change on the record is saved through SyncInfo_PropertyChanged, so callers can
 * follow progress by the returned SyncInfoID. An unauthorized failure triggers one rerun that
 * refreshes the token instead of registering again.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.ManagerSync.QuotaSyncServices;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace JalvaTec.tormeTro.Host.Application.SyncManager._360Sync
{
    public class _360SyncManager
    {
        /// <summary>
        /// Static, so the running task and the lock are shared by all instances: a second instance
        /// still sees a sync started by the first and will refuse to start another.
        /// </summary>
        private static Task _ongoingSync;
        private static object _padlock = new object();

        private readonly I360SyncService _syncService;
        private readonly ISyncReleaserLicensePrinters _releaserPrintersLegacySyncService;
        private readonly ISyncUsersPhysicalAccess _physicalAccessLegacySyncService;
        private readonly ISyncQuotasDebits _debitsLegacySyncService;
        private readonly IQuotasBalanceSyncService _balancesLegacySyncService;
        private readonly IQuotasService _quotasService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public _360SyncManager(I360SyncService syncService, ISyncReleaserLicensePrinters releaserPrintersLegacySyncService, ISyncUsersPhysicalAccess physicalAccessLegacySyncService, ISyncQuotasDebits debitsLegacySyncService, IQuotasBalanceSyncService balancesLegacySyncService, IQuotasService quotasService, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _logger = Logger.GetLogger(LogType.Sync);

            _syncService = syncService;
            _releaserPrintersLegacySyncService = releaserPrintersLegacySyncService;
            _physicalAccessLegacySyncService = physicalAccessLegacySyncService;
            _debitsLegacySyncService = debitsLegacySyncService;
            _balancesLegacySyncService = balancesLegacySyncService;
            _quotasService = quotasService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;

            // Runs on every construction, so any instance created after a restart marks a leftover
            // Processing record as failed.
            AbortUnfulfilledSync();
        }

        /// <summary>
        /// _ongoingSync holds the OnlyOnFaulted continuation, not the sync itself. When the sync
        /// succeeds the continuation is canceled, which counts as completed. When it faults, the
        /// continuation runs the token retry, so this stays true until the retry ends. It is null
        /// before the first start.
        /// </summary>
        public bool IsSyncRunning()
        {
            return _ongoingSync != null && _ongoingSync.IsCompleted == false;
        }

        public StartSyncResultModel StartSync()
        {
            return StartSync(false);
        }

        public StartSyncResultModel StartFullSync()
        {
            return StartSync(true);
        }

        private StartSyncResultModel StartSync(bool resetCacheBeforeSync)
        {
            // The check and the assignment of _ongoingSync happen under one lock; otherwise two
            // concurrent callers could both see no running sync and start two tasks.
            lock (_padlock)
            {
                if (IsSyncRunning() == false)
                {
                    _logger.Info("Iniciando nova tarefa de sincronia.");
                    // The record is created and saved before the task starts, so its
                    // SyncExecutionInfoID exists to return to the caller even if the task has not
                    // begun yet.
                    var syncInfo = GetSyncExecutionInfo(resetCacheBeforeSync);
                    _ongoingSync = GetSyncTask(resetCacheBeforeSync, syncInfo);

                    return new StartSyncResultModel { Success = true, SyncInfoID = syncInfo.SyncExecutionInfoID };
                }

                _agentSdkManager.LogInformation("There is already a synchrony in progress. Sync request will be ignored.");
                _logger.Info("Já existe uma sincronia em andamento. Solicitação de sincronia será ignorada.");
                return new StartSyncResultModel { Success = false };
            }
        }

        private _360SyncExecutionInfo GetSyncExecutionInfo(bool resetCacheBeforeSync)
        {
            var info = resetCacheBeforeSync ? _360SyncExecutionInfo.StartFullSync() : _360SyncExecutionInfo.StartIncrementalSync();

            _syncService.SaveSyncExecutionInfo(info);

            // Subscribed only after the first save. From then on, each property change the record
            // raises, such as through ChangeCurrentStep, is saved by SyncInfo_PropertyChanged on
            // the thread that raised it.
            info.PropertyChanged += SyncInfo_PropertyChanged;

            return info;
        }

        /// <summary>
        /// SyncData rethrows IdentityUnauthorizedException and records other errors from its try
        /// block on the record itself. So the continuation, which runs only when the task faults,
        /// looks for that exception among the flattened inner exceptions.
        /// </summary>
        private Task GetSyncTask(bool resetCacheBeforeSync, _360SyncExecutionInfo syncInfo)
        {
            return Task.Factory.StartNew(() => { SyncData(resetCacheBeforeSync, syncInfo); })
                .ContinueWith(c =>
                {
                    foreach (var e in c.Exception.Flatten().InnerExceptions)
                    {
                        if (e is IdentityUnauthorizedException)
                        {
                            // Reruns the whole sync once with updateToken true, so the identity
                            // service updates the token instead of registering the host and
                            // creating a new one; a full sync resets the cache again. Errors
                            // inside the rerun's try block are recorded by SyncData itself. This
                            // catch gets what SyncData lets escape, such as a second unauthorized
                            // rejection, and ends the run as failed without another retry.
                            try { SyncData(resetCacheBeforeSync, syncInfo, true); }
                            catch (Exception ex)
                            {
                                _logger.Error($"Falha ao atualizar o token de autenticação com o servidor: {ex}");
                                _agentSdkManager.LogError($"Failed to update the authentication token with the server: {ex}");
                                _agentSdkManager.EventError("SyncHost", $"Failed to update the authentication token with the server");
                                syncInfo.Fail(ex);
                                _syncService.SaveSyncExecutionInfo(syncInfo);
                            }
                        }
                    }

                },
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Runs in a fixed order: in a full sync the cache reset comes first, and authentication
        /// comes before the server steps. Sync360Objects runs before the quota step because the
        /// server configuration it returns decides which quota branch runs.
        /// </summary>
        private void SyncData(bool resetCacheBeforeSync, _360SyncExecutionInfo syncInfo, bool updateToken = false)
        {
            _logger.Info("Iniciando sincronia dos dados com o portal 360.");
            _agentSdkManager.LogInformation("Starting data synchronization with the portal 360.");
            _agentSdkManager.EventInformation("SyncHost", "Starting data synchronization with the portal 360.");

            try
            {
                if (resetCacheBeforeSync)
                {
                    syncInfo.ChangeCurrentStep(_360SyncStep.ResettingDB);
                    _syncService.ResetCache(true);
                }

                // updateToken is true only on the retry started from GetSyncTask's continuation.
                if (updateToken)
                {
                    _identityService.UpdateToken();
                }
                else
                {
                    _identityService.RegisterHost();
                    _identityService.CreateToken();
                }

                var serverConfiguration = _syncService.Sync360Objects(syncInfo);

                _logger.Info("Sincronizando objetos legado.");
                _agentSdkManager.LogInformation("Synchronizing legacy objects.");

                _logger.Debug("Sincronizando impressoras do Releaser.");
                _releaserPrintersLegacySyncService.SendReleaserLicensePrinters();

                _logger.Debug("Enviando novos identificadores físicos ao servidor.");
                syncInfo.ChangeCurrentStep(_360SyncStep.SendPhysicalIdentifiers);
                _physicalAccessLegacySyncService.SyncUserPhysicalAccess();

                _logger.Debug("Buscando informações de cotas.");
                syncInfo.ChangeCurrentStep(_360SyncStep.QuotaInfo);
                var infoProvider = new SyncQuotaInfo();
                infoProvider.GetInformation();

                if (serverConfiguration.HasQuotasEnabled())
                {
                    syncInfo.ChangeCurrentStep(_360SyncStep.Quotas);
                    _logger.Debug("Cotas habilitadas.");

                    _logger.Debug("Enviando débitos ao servidor.");
                    _debitsLegacySyncService.SendDebitsToServer();


                    _logger.Debug("Sincronizando saldos de cotas.");
                    _balancesLegacySyncService.ExecuteSync();
                }
                else
                {
                    _logger.Debug("Cotas desabilitadas.");

                    // Cleanup runs once per quota setting. For settings [Printer, User] it calls
                    // ClearQuotaData once and RemoveAll once. Any type other than Printer takes
                    // the user branch, and an empty list removes nothing.
                    foreach (var quotasSetting in serverConfiguration.QuotasSettings)
                    {
                        if (quotasSetting.QuotasType == QuotasType.Printer)
                        {
                            _logger.Debug("Removendo saldos obsoletos das impressoras.");
                            _quotasService.ClearQuotaData();
                        }
                        else
                        {
                            _logger.Debug("Removendo saldos obsoletos dos usuários.");
                            _balancesLegacySyncService.RemoveAll();
                        }
                    }
                }

                syncInfo.Succeed();
                _logger.Info("Processo de sincronia concluído com sucesso.");
                _agentSdkManager.LogInformation("Synchronization process completed successfully.");
                _agentSdkManager.EventInformation("SyncHost", "Synchronization process completed successfully.");
            }
            catch (IdentityUnauthorizedException ex)
            {
                _logger.Info($"Sincronia não autorizada pelo servidor: {ex}");
                throw;
            }
            catch (SynchronizationException sEx)
            {
                _logger.Info($"Sincronia abortada. Exceção: {sEx}");
                _agentSdkManager.LogError($"Sync aborted. Exception: {sEx}.");
                _agentSdkManager.EventError("SyncHost", "Sync aborted.");
                // SynchronizationException ends the record as aborted, and any other exception
                // ends it as failed. Neither is rethrown, so the task completes normally and no
                // retry runs.
                syncInfo.Abort(sEx);
            }
            catch (Exception ex)
            {
                _logger.Error($"Erro ao executar sincronia. Exceção: {ex}");
                _agentSdkManager.LogError($"Error when performing sync. Exception: {ex}.");
                _agentSdkManager.EventError("SyncHost", "Error when performing sync.");
                syncInfo.Fail(ex);
            }
        }

        /// <summary>
        /// A record still in Processing status at startup cannot belong to a live run, because the
        /// task that owned it ended with the process.
        /// </summary>
        private void AbortUnfulfilledSync()
        {
            // Errors here are only logged, so a failing lookup or save never stops the
            // constructor.
            try
            {
                _360SyncExecutionInfo lastInfo = _syncService.GetLastSyncExecutionInfo();

                if (lastInfo != null && lastInfo.Status == _360SyncStatus.Processing)
                {
                    _logger.Info("Atribuindo status de falha para sincronia obsoleta ao reiniciar a API.");
                    lastInfo.Fail(new Exception("Service has stopped unexpectedly during sync process."));
                    _syncService.SaveSyncExecutionInfo(lastInfo);
                }
            }
            catch(Exception ex)
            {
                _logger.Error($"Falha ao atribuir o status de falha para sincronia obsoleta ao reiniciar a API. Exceção: {ex}.");
                _agentSdkManager.LogError($"Failed to assign failure status to obsolete sync when restarting the API. Exception: {ex}");
                _agentSdkManager.EventError("SyncHost", "Failed to assign failure status to obsolete sync when restarting the API.");
            }
        }

        /// <summary>
        /// Saves the whole record on every property change, which is how step changes reach storage
        /// while the background task runs.
        /// </summary>
        private void SyncInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _360SyncExecutionInfo syncInfo = sender as _360SyncExecutionInfo;
            _logger.Debug($"Salvando SyncExecutionInfo {syncInfo.SyncExecutionInfoID}");
            _syncService.SaveSyncExecutionInfo(syncInfo);
        }
    }
}
