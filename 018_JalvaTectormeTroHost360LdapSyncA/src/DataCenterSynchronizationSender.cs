/*
 * Uploads locally written synchronization files for one domain to the data center as a server-side
 * batch and records the outcome. SendPendingSyncFileBatches reads the .nsu files of a FilesWritten
 * batch from a per-domain folder under the work folder. It creates the server batch if it has no
 * ID yet, sends and deletes each file, finishes the batch and saves the new status. On failure it
 * marks the batch as failed and, when a server batch already exists, adds the CancelPending flag.
 * CancelSyncFileBatch later acts only on batches carrying that flag, clearing local files and
 * cancelling on the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    public class DataCenterSynchronizationSender : IDataCenterSynchronizationSender
    {
        private readonly Host.Infra.Framework.Logger.Logger _logger;
        private readonly string _enterpriseKey;
        /// <summary>
        /// Holds one subfolder per domain containing that domain's .nsu files.
        /// </summary>
        private readonly string _workfolder;
        private readonly string _strongName;
        private readonly ISyncFilesApiService _syncFilesApiService;
        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly ISyncExecutionInfoService _syncExecutionInfoService;
        private readonly ILdapSyncResultWriter _ldapSyncResultWriter;
        private readonly IAgentsSdkManager _agentSdkManager;

        public DataCenterSynchronizationSender(string enterpriseKey,
            string strongName,
            string syncWorkFolder,
            ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
            ISyncExecutionInfoService syncExecutionInfoService,
            ISyncFilesApiService syncFilesApiService,
            ILdapSyncResultWriter ldapSyncResultWriter,
            IAgentsSdkManager agentSdkManager)
        {
            _logger = Host.Infra.Framework.Logger.Logger.GetLogger(LogType.File);
            _enterpriseKey = enterpriseKey;
            _strongName = strongName;
            _workfolder = syncWorkFolder;
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _syncExecutionInfoService = syncExecutionInfoService;
            _syncFilesApiService = syncFilesApiService;
            _ldapSyncResultWriter = ldapSyncResultWriter;
            _agentSdkManager = agentSdkManager;
        }

        /// <summary>
        /// Each call sends only the first batch still in FilesWritten status; any further pending
        /// batches wait for later calls.
        /// </summary>
        public void SendPendingSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
        {
            _logger.InfoFormat("Iniciando processo de envio de lotes de arquivos de sincronia pendentes para o domínio {0}.", domainConnectionSettings.DomainName);
            _agentSdkManager.LogInformation($"Starting process of sending batches of pending sync files to domain {domainConnectionSettings.DomainName}.");
            _agentSdkManager.EventInformation($"LDAP sync", $"Starting process of sending batches of pending sync files to domain {domainConnectionSettings.DomainName}.");
            List<SyncFileBatch> batches = new List<SyncFileBatch>();
            
            // This unit of work only reads and is disposed before any file or network work; each
            // later save opens its own.
            using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
            {
                batches = unitOfWork.SyncFileBatches.RetrieveBatchesFromDomainByStatus(domainConnectionSettings.DomainName,
                    SyncFileBatchStatus.FilesWritten);
                
                _logger.InfoFormat("Quantidade de lotes a serem enviados: {0}.", batches.Count);
                _agentSdkManager.LogInformation($"Number of batches to be sent: {batches.Count}.");
            }

            // With no pending batch nothing is saved, no status changes and the closing event is
            // not raised.
            if (batches.Count > 0)
            {
                var batch = batches.FirstOrDefault();
                _logger.InfoFormat("Enviando lote do domínio {0}.", batch.DomainName);
                _agentSdkManager.LogInformation($"Sending batch from domain {batch.DomainName}.");

                // The domain folder is the work folder plus the domain name joined by a backslash;
                // for example, C:\Sync and corp.local give C:\Sync\corp.local.
                var preparingBatch = _workfolder + "\\" + batch.DomainName;

                try
                {
                    _logger.DebugFormat("Buscando arquivos no diretório {0}", preparingBatch);
                    // Files are sent oldest first by last write time. A missing folder makes
                    // GetFiles throw DirectoryNotFoundException, which lands in the general catch
                    // as a local failure.
                    var filesInfo = new DirectoryInfo(preparingBatch).GetFiles("*.nsu").OrderBy(f => f.LastWriteTime).ToArray();
                    _logger.InfoFormat("Quantidade de arquivos no lote: {0}.", filesInfo.Length);
                    
                    if (filesInfo.Length < 1)
                    {
                        _logger.Info("Não há arquivos na pasta do domínio.");
                        // Flags are combined; CancelPending is the flag CancelSyncFileBatch
                        // looks for before it will cancel.
                        batch.Status = SyncFileBatchStatus.LocalFailure | SyncFileBatchStatus.CancelPending;
                        // This description is stored with the batch and passed to the execution
                        // info as an exception message.
                        batch.FailureDescription = "Nsu files not found on domain directory.";

                        // The execution info is optional; when it is null, only the batch status
                        // is recorded.
                        if (syncExecutionInfo != null)
                            syncExecutionInfo.UpdateStatus(SyncStatus.Failed, new Exception(batch.FailureDescription));
                    }
                    else
                    {
                        // The server batch is created once and its ID is saved at once. A later
                        // call for the same batch, after a maintenance failure, therefore reuses
                        // it instead of opening another.
                        if (batch.BatchServerID == Guid.Empty)
                        {
                            _logger.DebugFormat("Efetuando chamada para criação de um novo lote no servidor: {0}\t{1}\t{2}.", 
                                _strongName,
                                _enterpriseKey, 
                                batch.TotalNsuCount);
                            // The server is told the expected total NSU count when the batch is
                            // created.
                            batch.BatchServerID = _syncFilesApiService.StartSyncFileBatchOnServer(_strongName,
                                _enterpriseKey,
                                batch.TotalNsuCount);

                            using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
                            {
                                _logger.Info("Atualizando ID do lote no banco de dados.");
                                unitOfWork.SyncFileBatches.Update(batch);
                                unitOfWork.Commit();
                            }
                        }

                        _logger.DebugFormat("ID do lote no servidor: {0}.", batch.BatchServerID);

                        foreach (var fileInfo in filesInfo)
                        {
                            _logger.DebugFormat("Efetuando leitura do arquivo {0}", fileInfo.Name);
                            // Each file is read whole into memory before it is sent.
                            byte[] fileContent = File.ReadAllBytes(fileInfo.FullName);

                            _logger.Debug("Efetuando chamada de envio de arquivo ao servidor.");
                            // Each file is sent under its own file name, tied to the server batch
                            // ID and the enterprise key.
                            _syncFilesApiService.SendFile(batch.BatchServerID,
                                _enterpriseKey,
                                fileContent,
                                Path.GetFileName(fileInfo.FullName));
                            _logger.Debug("Arquivo enviado com sucesso.");

                            _logger.Debug("Removendo arquivo do diretório.");
                            // Deleting each file right after it is sent means a retried call sends
                            // only the files not yet delivered to the same server batch.
                            fileInfo.Delete();
                            _logger.Debug("Arquivo removido com sucesso.");
                        }

                        _logger.Debug("Efetuando chamada para conclusão do lote no servidor.");
                        // The batch is closed on the server only after every file went through;
                        // any earlier exception skips this step and the FilesSent status.
                        _syncFilesApiService.FinishSyncFileBatchOnServer(batch.BatchServerID, _enterpriseKey);
                        _logger.InfoFormat("Lote do domínio {0} enviado com sucesso.", batch.DomainName);
                        _agentSdkManager.LogInformation($"Batch of domain {batch.DomainName} sent successfully.");

                        if (syncExecutionInfo != null)
                            syncExecutionInfo.UpdateStatus(SyncStatus.FilesSentToDataCenter, null);

                        // FilesSent replaces FilesWritten, so later calls do not pick up the same
                        // batch again.
                        batch.Status = SyncFileBatchStatus.FilesSent;
                        _logger.Info("Processo de envio de lotes de arquivos de sincronia finalizado com sucesso.");
                        _agentSdkManager.LogInformation("Process of sending batches of sync files successfully completed.");
                        _agentSdkManager.EventInformation("Process of sending batches of sync files successfully completed.", "");
                    }
                }
                catch (Portal360ServerApiException e)
                {
                    // A storage outage is rethrown without setting a status or saving, so the
                    // batch stays in FilesWritten and is picked up again on the next call.
                    if (e.Type == Portal360ServerApiExceptionType.DatabaseUnderMaintenance)
                    {
                        _logger.Debug("Banco de dados do servidor está sob manutenção.");
                        _logger.Info("Tentativa de envio não foi bem sucedida. Nova tentativa será feita dentro de alguns minutos.");
                        _agentSdkManager.LogError("Sending attempt was unsuccessful. A new attempt will be made in a few minutes.");
                        _agentSdkManager.EventError($"LDAP sync", "Sending attempt was unsuccessful. A new attempt will be made in a few minutes.");
                        throw;
                    }

                    _logger.ErrorFormat("Erro ao enviar arquivos para o servidor: {0}", e.ToString());
                    _agentSdkManager.LogError($"Error sending files to the server: {e.ToString()}.");
                    _agentSdkManager.EventError($"LDAP sync", $"Error sending files to the server: {e.ToString()}.");
                    // Other server errors mark ServerFailure. If the server batch exists, it is
                    // flagged CancelPending so CancelSyncFileBatch can cancel it there. With no
                    // server ID there is nothing remote, so local files are cleared right away.
                    batch.Status = SyncFileBatchStatus.ServerFailure;
                    batch.FailureDescription = e.Message;

                    if (syncExecutionInfo != null)
                        syncExecutionInfo.UpdateStatus(SyncStatus.Failed, e);

                    if (batch.BatchServerID != Guid.Empty)
                        batch.Status |= SyncFileBatchStatus.CancelPending;
                    else
                    {
                        _logger.Debug("Removendo arquivos do diretório.");
                        _ldapSyncResultWriter.ClearAllDomainDirectoryFiles(batch.DomainName);
                    }
                }
                catch (Exception e)
                {
                    // Any other exception, including file IO errors, is handled like a server
                    // error but marked LocalFailure; e.Message becomes the stored failure
                    // description.
                    _logger.ErrorFormat("Erro no processo de envio de lote: {0}.", e.ToString());
                    _agentSdkManager.LogError($"Failed to send batches: {e.ToString()}.");
                    _agentSdkManager.EventError($"LDAP sync", $"Failed to send batches: {e.ToString()}.");
                    batch.Status = SyncFileBatchStatus.LocalFailure;
                    batch.FailureDescription = e.Message;

                    if (syncExecutionInfo != null)
                        syncExecutionInfo.UpdateStatus(SyncStatus.Failed, e);

                    if (batch.BatchServerID != Guid.Empty)
                        batch.Status |= SyncFileBatchStatus.CancelPending;
                    else
                    {
                        _logger.Debug("Removendo arquivos do diretório.");
                        _ldapSyncResultWriter.ClearAllDomainDirectoryFiles(batch.DomainName);
                    }
                }

                // The batch status is saved for success and for every handled failure. The
                // maintenance rethrow leaves before this point, so neither the batch nor the
                // execution info is updated in that case.
                using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
                {
                    _logger.Debug("Atualizando status do lote no banco de dados.");
                    unitOfWork.SyncFileBatches.Update(batch);
                    unitOfWork.Commit();
                    _logger.Debug("Atualizando status da sincronia no banco de dados.");
                }

                // The execution info is written through its own service after the batch commit,
                // and only when one was given.
                if (syncExecutionInfo != null)
                    _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);

                _agentSdkManager.EventInformation($"LDAP sync", $"Finished process of pending sync files batches  to the domain {domainConnectionSettings.DomainName}.");
            }
        }

        /// <summary>
        /// Expects a batch already flagged CancelPending, as set by SendPendingSyncFileBatches; any
        /// other batch is only logged. Local files go first, then the server batch is cancelled.
        /// </summary>
        public void CancelSyncFileBatch(SyncFileBatch batch)
        {
            // True only when the CancelPending flag is already set on the status.
            if ((batch.Status | SyncFileBatchStatus.CancelPending) == batch.Status)
            {
                _logger.Info("Cancelando lote de arquivos de sincronia.");
                _agentSdkManager.LogInformation("Canceling batch of sync files.");

                _logger.DebugFormat("Lote: {0}\tStatus: {1}", batch.BatchServerID, batch.Status);
                _logger.Info("Removendo arquivos do diretório.");
                // Files are cleared before the server call, so they are gone even if that call
                // then throws.
                _ldapSyncResultWriter.ClearAllDomainDirectoryFiles(batch.DomainName);

                try
                {
                    _syncFilesApiService.CancelSyncFileBatch(batch.BatchServerID, _enterpriseKey);
                }
                catch (Portal360ServerApiException e)
                {
                    // A batch ID the server rejects as invalid still lets the local cancel finish.
                    // Any other server error propagates with the flag still set and nothing saved,
                    // so a later call can try again.
                    if (e.Type != Portal360ServerApiExceptionType.InvalidSyncFileBatchID)
                        throw e;
                }

                _logger.Info("Cancelando lote de arquivos de sincronia.");
                // Subtracting the flag is valid only because the check above proved it is set; for
                // example, ServerFailure plus CancelPending becomes plain ServerFailure, which is
                // then saved.
                batch.Status -= SyncFileBatchStatus.CancelPending;

                using (var unitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
                {
                    unitOfWork.SyncFileBatches.Update(batch);
                    unitOfWork.Commit();
                }

                _logger.Info("Lote cancelado com sucesso.");
            }
            else
                _logger.InfoFormat("Lote não está marcado para ser cancelado. Chamada não pode ser realizada. Status do lote: {0}.", batch.Status.ToString());
        }
    }
}
