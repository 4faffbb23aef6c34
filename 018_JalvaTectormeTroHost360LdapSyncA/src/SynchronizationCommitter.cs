using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using tormeTro.Host.Antares.Application.Interfaces;
using System;
using System.Linq;
using EnvironmentSettings = JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
  using Host.Infra.Framework.Logger;

  /// <summary>
  /// Moves a domain's sync file batches through their local states: a batch is checked against the
  /// server while FilesSent, and once FilesProcessed its sync results are written into the cache
  /// and the batch is marked Committed.
  /// </summary>
  public class SynchronizationCommitter : ISynchronizationCommitter
  {
    /// <summary>
    /// Stored as the batch's failure description and the sync error message when the server reports
    /// Failed.
    /// </summary>
    private const string BATCH_FAILURE_ON_SERVER_DESCRIPTION = "Sync file batch processing has failed on server.";
    private readonly string _workFolder;
    private readonly Logger _logger;
    private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
    private readonly ISyncExecutionInfoService _syncExecutionInfoService;
    private readonly ISyncFilesApiService _syncFilesApiService;
    private readonly IAccountsSynchronizationService _accountsSynchronizationService;
    private readonly IGroupsSynchronizationService _groupsSynchronizationService;
    private readonly IUsersSynchronizationService _usersSynchronizationService;
    private readonly IAccountsSyncResultRepository _accountsSyncResultRepository;
    private readonly IGroupsSyncResultRepository _groupsSyncResultRepository;
    private readonly IUsersSyncResultRepository _usersSyncResultRepository;
    private readonly ILdapSyncResultWriter _ldapSyncResultWriter;
    private readonly IAgentsSdkManager _agentSdkManager;
    public SynchronizationCommitter(
      ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
      ISyncExecutionInfoService syncExecutionInfoService,
      ISyncFilesApiService syncFilesApiService,
      IAccountsSynchronizationService accountsSynchronizationService,
      IGroupsSynchronizationService groupsSynchronizationService,
      IUsersSynchronizationService usersSynchronizationService,
      IAccountsSyncResultRepository accountsSyncResultRepository,
      IGroupsSyncResultRepository groupsSyncResultRepository,
      IUsersSyncResultRepository usersSyncResultRepository,
      ILdapSyncResultWriter ldapSyncResultWriter,
      IAgentsSdkManager agentSdkManager
    )
    {
      _logger = Logger.GetLogger(LogType.INTERNAL);
      _workFolder = EnvironmentSettings.Settings.WorkFolder + "\\Sync";
      _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
      _syncExecutionInfoService = syncExecutionInfoService;
      _syncFilesApiService = syncFilesApiService;
      _accountsSynchronizationService = accountsSynchronizationService;
      _groupsSynchronizationService = groupsSynchronizationService;
      _usersSynchronizationService = usersSynchronizationService;
      _accountsSyncResultRepository = accountsSyncResultRepository;
      _groupsSyncResultRepository = groupsSyncResultRepository;
      _usersSyncResultRepository = usersSyncResultRepository;
      _ldapSyncResultWriter = ldapSyncResultWriter;
      _agentSdkManager = agentSdkManager;
    }

    /// <summary>
    /// Commits only the first FilesProcessed batch for the domain on each call, so any others wait for
    /// later calls. syncExecutionInfo may be null, and then only the batch row is updated. Every
    /// exception is logged and reported through the agent SDK and never reaches the caller.
    /// </summary>
    public void CommitProcessedSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
    {
      try
      {
        using (var ldapSyncUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
        {
          _logger.InfoFormat("Iniciando processo de persistência do lote de arquivos de sincronia processado para o domínio {0}.", domainConnectionSettings.DomainName);
          _logger.Debug("Buscando lote processado no banco de dados.");
          // An empty result is not an error: the method skips straight to the closing info log.
          var processedBatches = ldapSyncUnitOfWork.SyncFileBatches.RetrieveBatchesFromDomainByStatus(domainConnectionSettings.DomainName, SyncFileBatchStatus.FilesProcessed);
          if (processedBatches.Count > 0)
          {
            var processedBatch = processedBatches.FirstOrDefault();
            _logger.DebugFormat("Efetuando persistência do lote: {0}", processedBatch.BatchServerID);
            try
            {
              // Each of the three results may come back null. The Save methods below then do
              // nothing for that kind, so the batch can still reach Committed with part of its
              // data absent.
              var accountsSyncResult = _accountsSyncResultRepository.Retrieve(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.DebugFormat("Resultado de sincronia de contas encontrado: {0}", (accountsSyncResult != null));
              var groupsSyncResult = _groupsSyncResultRepository.Retrieve(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.DebugFormat("Resultado de sincronia de grupos encontrado: {0}", (groupsSyncResult != null));
              var usersSyncResult = _usersSyncResultRepository.Retrieve(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.DebugFormat("Resultado de sincronia de usuários encontrado: {0}", (usersSyncResult != null));
              // Inserir / Atualizar os que foram incluidos / editados do LDAP
              _accountsSynchronizationService.SaveAddedAndUpdatedAccounts(accountsSyncResult);
              _groupsSynchronizationService.SaveAddedGroups(groupsSyncResult);
              _usersSynchronizationService.SaveAddedAndUpdatedUsers(usersSyncResult);
              // Remover os que foram removidos no LDAP
              _usersSynchronizationService.SaveRemovedUsers(usersSyncResult);
              _groupsSynchronizationService.SaveRemovedGroups(groupsSyncResult);
              _accountsSynchronizationService.SaveRemovedAccounts(accountsSyncResult);
              _logger.Debug("Removendo arquivo de sincronia de contas.");
              // The result files are deleted before the batch is marked Committed. If a later step
              // throws, the catch block still moves the batch to LocalFailure.
              _accountsSyncResultRepository.Remove(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.Debug("Removendo arquivo de sincronia de grupos.");
              _groupsSyncResultRepository.Remove(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.Debug("Removendo arquivo de sincronia de usuários.");
              _usersSyncResultRepository.Remove(processedBatch.DomainName, processedBatch.SyncResultFileName);
              _logger.Debug("Atualizando status do lote e da sincronia no banco de dados.");
              processedBatch.Status = SyncFileBatchStatus.Committed;
              ldapSyncUnitOfWork.SyncFileBatches.Update(processedBatch);
              if (syncExecutionInfo != null)
              {
                // Any error message already recorded during this sync run turns an otherwise good
                // commit into FINISHED_WITH_ERROR.
                if (string.IsNullOrEmpty(syncExecutionInfo.ErrorMessage))
                {
                  syncExecutionInfo.UpdateStatus(SyncStatus.FinishedSuccessfully);
                }
                else
                {
                  syncExecutionInfo.UpdateStatus(SyncStatus.FinishedWithWarnings);
                }
                _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
              }
              // Only the batch status is committed through this unit of work. The Save methods
              // each open and use their own unit of work.
              ldapSyncUnitOfWork.Commit();
            }
            catch (Exception commitException)
            {
              _logger.ErrorFormat("Erro ao persistir resultado de sincronia no banco de dados: {0}.", commitException);
              _agentSdkManager.LogError(string.Format("Error persisting sync result in database: {0}.", commitException));
              _agentSdkManager.EventError("LDAP sync", string.Format("Error persisting sync result in database: {0}.", commitException));

              _logger.Debug("Removendo arquivos de resultado de sincronia da pasta do domínio.");
              // On failure the domain's result files are cleared, so this batch cannot be retried
              // from local files. It is recorded as LocalFailure along with the full exception
              // text.
              _ldapSyncResultWriter.ClearDomainDirectorySyncResultFiles(processedBatch.DomainName, processedBatch.SyncResultFileName);

              processedBatch.Status = SyncFileBatchStatus.LocalFailure;
              processedBatch.FailureDescription = commitException.ToString();
              ldapSyncUnitOfWork.SyncFileBatches.Update(processedBatch);
              if (syncExecutionInfo != null)
              {
                syncExecutionInfo.UpdateStatus(SyncStatus.Failed, commitException);
                _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
              }
              ldapSyncUnitOfWork.Commit();
            }
          }
          _logger.Info("Processo de persistência do lote de arquivos de sincronia processado efetuado com sucesso.");
        }
      }
      catch (Exception ex)
      {
        _logger.ErrorFormat("Erro ao efetuar persistência do lote de arquivos de sincronia: {0}", ex);
        _agentSdkManager.LogError(string.Format("Error when syncing batch file persistence: {0}", ex));
        _agentSdkManager.EventError("LDAP sync", string.Format("Error when syncing batch file persistence: {0}", ex));
      }
    }

    /// <summary>
    /// Polls the server for the first FilesSent batch of the domain. The batch is persisted
    /// only when the server reports FilesProcessed or Failed. For any other server
    /// status the batch stays pending and is checked again on a later call.
    /// </summary>
    public void TryCompletePendingSyncFileBatches(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
    {
      try
      {
        using (var ldapSyncUnitOfWork = _ldapSyncCacheUnitOfWorkFactory.Create())
        {
          _logger.InfoFormat("Iniciando processo de verificação do status do processamento do lote de arquivos de sincronia no servidor para o domínio {0}.", domainConnectionSettings.DomainName);
          _logger.Debug("Buscando lote de arquivos pendente no banco de dados.");
          var pendingBatches = ldapSyncUnitOfWork.SyncFileBatches.RetrieveBatchesFromDomainByStatus(domainConnectionSettings.DomainName, SyncFileBatchStatus.FilesSent);
          if (pendingBatches.Count > 0)
          {
            var pendingBatch = pendingBatches.FirstOrDefault();
            _logger.DebugFormat("Efetuando verificação do lote: {0}", pendingBatch.BatchServerID);
            try
            {
              var commitBatch = false;
              _logger.Debug("Efetuando chamada ao servidor para obter status atual do lote.");
              var serverStatus = _syncFilesApiService.GetSyncFileBatchStatus(pendingBatch.BatchServerID);
              _logger.DebugFormat("Status atual: {0}", serverStatus);
              switch (serverStatus)
              {
                case SyncFileBatchServerStatus.FilesProcessed:
                  // This only moves the batch to FilesProcessed. The actual commit happens on a later
                  // call to CommitProcessedSyncFileBatches.
                  pendingBatch.Status = SyncFileBatchStatus.FilesProcessed;
                  commitBatch = true;
                  break;
                case SyncFileBatchServerStatus.Failed:
                  _logger.Debug("Removendo arquivos de resultado de sincronia da pasta do domínio.");
                  _ldapSyncResultWriter.ClearDomainDirectorySyncResultFiles(pendingBatch.DomainName, pendingBatch.SyncResultFileName);

                  pendingBatch.Status = SyncFileBatchStatus.ServerFailure;
                  pendingBatch.FailureDescription = BATCH_FAILURE_ON_SERVER_DESCRIPTION;
                  if (syncExecutionInfo != null)
                  {
                    syncExecutionInfo.UpdateStatus(SyncStatus.Failed);
                    syncExecutionInfo.ErrorMessage = BATCH_FAILURE_ON_SERVER_DESCRIPTION;
                    // The stack trace is blanked because this failure comes from the server, not
                    // from a local exception.
                    syncExecutionInfo.ErrorStackTrace = string.Empty;
                    _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                  }
                  commitBatch = true;
                  break;
              }
              if (commitBatch)
              {
                _logger.Debug("Atualizando status do lote no banco de dados.");
                ldapSyncUnitOfWork.SyncFileBatches.Update(pendingBatch);
                ldapSyncUnitOfWork.Commit();
              }
            }
            catch (Portal360ServerApiException pEx)
            {
              _logger.ErrorFormat("Erro ao obter status do lote no servidor: {0}.", pEx);
              _agentSdkManager.LogError(string.Format("Error getting batch status on the server: {0}.", pEx));
              _agentSdkManager.EventError("LDAP sync", string.Format("Error getting batch status on the server: {0}.", pEx));
            }
          }
          _logger.Info("Processo de verificação do status do processamento do lote de arquivos de sincronia no servidor concluído.");
        }
      }
      catch (Exception ex)
      {
        _logger.ErrorFormat("Erro no processo de verificação do status do processamento do lote de arquivos de sincronia no servidor: {0}.", ex);
        _agentSdkManager.LogError(string.Format("Error checking the processing status of the batch of sync files on the server: {0}.", ex));
        _agentSdkManager.EventError("LDAP sync", string.Format("Error checking the processing status of the batch of sync files on the server: {0}.", ex));
      }
    }
  }
}
