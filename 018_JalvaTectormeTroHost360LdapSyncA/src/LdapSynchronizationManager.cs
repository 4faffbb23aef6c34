/*
 * Runs one LDAP synchronization of a domain and decides whether a new run may start.
 * SyncLdapDomain first clears the domain's .nsu result files and confirms the domain is configured
 * in the host database. It then validates the data center and enterprise, and makes sure a cache
 * domain record exists. Next it runs account, group and user synchronization in that order, each
 * only when enabled, with a cancellation check between steps. Accounts and groups found earlier
 * feed the user step, and error base DNs from every service are gathered, deduplicated and handed
 * to the result writer. ShouldStartNewSync gates new runs on the status of the domain's last file
 * batch.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host.Domain;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    public class LdapSynchronizationManager : ILdapSynchronizationManager
    {
        /// <summary>
        /// Receives the Portuguese messages for the NPS360LdapSync log, while _agentSdkManager
        /// receives their English counterparts.
        /// </summary>
        private readonly Logger _logger;

        private readonly ILdapSyncCacheUnitOfWorkFactory _ldapSyncCacheUnitOfWorkFactory;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        private readonly IAccountsSynchronizationService _accountsSynchronizationService;
        private readonly IGroupsSynchronizationService _groupsSynchronizationService;
        private readonly IUsersSynchronizationService _usersSynchronizationService;
        private readonly ILdapSyncResultWriter _ldapSyncResultWriter;
        private readonly IDataCenterSynchronizationSender _dataCenterSynchronizationSender;
        private readonly IDataCenterStatusService _dataCenterStatusService;
       


        private readonly ISyncExecutionInfoService _syncExecutionInfoService;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Shared by SyncLdapDomain, AddBasesWithError and the result writer call, this list lives
        /// on the instance, so its contents always belong to the most recent run.
        /// </summary>
        private List<string> _basesDNWithError;

        /// <summary>
        /// Starts the error list empty so that AddBasesWithError and Distinct work on the first
        /// run, and obtains the logger once for the instance.
        /// </summary>
        public LdapSynchronizationManager(ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory,
                                          IHostUnitOfWorkFactory hostUnitOfWorkFactory,
                                          IAccountsSynchronizationService accountsSynchronizationService,
                                          IGroupsSynchronizationService groupsSynchronizationService,
                                          IUsersSynchronizationService usersSynchronizationService,
                                          ILdapSyncResultWriter ldapSyncResultWriter,
                                          IDataCenterSynchronizationSender dataCenterSynchronizationSender,
                                          IDataCenterStatusService dataCenterStatusService,
                                          ISyncExecutionInfoService syncExecutionInfoService,
                                          IAgentsSdkManager agentSdkManager)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _ldapSyncCacheUnitOfWorkFactory = ldapSyncCacheUnitOfWorkFactory;
            _accountsSynchronizationService = accountsSynchronizationService;
            _groupsSynchronizationService = groupsSynchronizationService;
            _usersSynchronizationService = usersSynchronizationService;
            _ldapSyncResultWriter = ldapSyncResultWriter;
            _dataCenterSynchronizationSender = dataCenterSynchronizationSender;
            _dataCenterStatusService = dataCenterStatusService;
            _syncExecutionInfoService = syncExecutionInfoService;
            _agentSdkManager = agentSdkManager;
            _basesDNWithError = new List<string>();
            _logger = Logger.GetLogger(LogType.NPS360LdapSync);
        }


        /// <summary>
        /// syncExecutionInfo may be null, and then no status is recorded. Any exception thrown
        /// inside the cache block, including OperationCanceledException from the cancellation
        /// checks, is logged to both channels and rethrown. The result writer is reached only when
        /// every step before it succeeds.
        /// </summary>
        public void SyncLdapDomain(DomainConnectionSettings domainConnectionSettings,
                                   CancellationToken cancellationToken,
                                   SyncExecutionInfo syncExecutionInfo)
        {
            // Without this, base DNs reported during an earlier run on the same instance would be
            // counted again and written again.
            _basesDNWithError.Clear();

            _agentSdkManager.LogInformation(string.Format("Beginning of the domain sync process: {0}", domainConnectionSettings.DomainName));
            _agentSdkManager.EventInformation("LDAP sync", string.Format("Beginning of the domain sync process: {0}", domainConnectionSettings.DomainName));

            _logger.InfoFormat("Inicio do processo de sincronia do domínio: {0}", domainConnectionSettings.DomainName);

            _logger.InfoFormat("Removendo arquivos .nsu.");
            // The files are removed before the domain check below, so they are gone even when that
            // check throws.
            _ldapSyncResultWriter.ClearDomainDirectoryNsuFiles(domainConnectionSettings.DomainName);

            // This unit of work only confirms that the domain is configured and is disposed at
            // once. Its InvalidOperationException is thrown outside the try below, so it is not
            // logged by that catch.
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                var domainConfigurationModel = unitOfWork.DomainsConnectionSettings.Retrieve(domainConnectionSettings.DomainName);

                if (domainConfigurationModel == null)
                    throw new InvalidOperationException(string.Format("The {0} domain was not found in database.", domainConnectionSettings.DomainName));
            }

        

            // The cache unit of work spans the whole run, and the domain record it yields is
            // passed to every synchronization service.
            using (var unitOfWorkCache = _ldapSyncCacheUnitOfWorkFactory.Create())
            {
                try
                {
                    // ValidateEnterprise is called inside the try so that its exceptions are
                    // logged and rethrown like any other failure.
                    ValidateEnterprise();
                    
                    // These lists start empty rather than null, so the user step receives empty
                    // lists when account or group sync is disabled.
                    List<Account> currentAccountList = new List<Account>();
                    List<Group> currentGroupList = new List<Group>();

                    // A result stays null when its step is disabled, and the writer receives that
                    // null.
                    AccountsSyncResult accountsSyncResult = null;
                    GroupsSyncResult groupsSyncResult = null;
                    UsersSyncResult usersSyncResult = null;

                    if (syncExecutionInfo != null)
                    {
                        _logger.Info("Atualizando status de sincronia no banco de dados.");
                        // UpdateSyncExecutionInfo stores the Processing status, adding the row
                        // when none exists with this ID.
                        syncExecutionInfo.UpdateStatus(SyncStatus.Processing, null);
                        _syncExecutionInfoService.UpdateSyncExecutionInfo(syncExecutionInfo);
                    }


                    // When the domain is missing, it is created and committed here so that the
                    // services receive a stored domain record.
                    var domain = unitOfWorkCache.Domains.Retrieve(domainConnectionSettings.DomainName);

                    if (domain == null)
                    {
                        _logger.Info("Criando domínio para sincronia no banco de dados.");

                        domain = new DomainObject
                        {
                            Name = domainConnectionSettings.DomainName
                        };

                        unitOfWorkCache.Domains.Add(domain);
                        unitOfWorkCache.Commit();

                        _logger.Info("Domínio criado com sucesso.");
                    }

                    // Cancellation is checked before each step and once after the last one. A
                    // cancel raised during a step is therefore seen here only after that step
                    // returns, unless the service acts on the token it receives.
                    CheckForCancelationRequested(cancellationToken);

                    if (domainConnectionSettings.SyncSettings.AccountsSettings.Enabled)
                    {
                        _logger.Info("Sincronia de contas ativada.");
                        _agentSdkManager.LogInformation("Account sync enabled.");

                        accountsSyncResult = _accountsSynchronizationService
                            .GetSynchronizedAccounts(
                                domain,
                                domainConnectionSettings,
                                cancellationToken);

                        // Each service is asked for its error bases right after its own step. A
                        // disabled step adds nothing.
                        AddBasesWithError(_accountsSynchronizationService.GetBasesDNWithError());

                        currentAccountList = accountsSyncResult.CurrentAccounts;
                    }

                    CheckForCancelationRequested(cancellationToken);

                    if (domainConnectionSettings.SyncSettings.GroupsSettings.Enabled)
                    {
                        _logger.Info("Sincronia de grupos ativada.");
                        _agentSdkManager.LogInformation("Group sync enabled.");

                        groupsSyncResult = _groupsSynchronizationService
                            .GetSynchronizedGroups(
                                domain,
                                domainConnectionSettings,
                                cancellationToken);

                        
                        AddBasesWithError(_groupsSynchronizationService.GetBasesDNWithError());
                        
                        currentGroupList = groupsSyncResult.CurrentGroups;
                    }

                    CheckForCancelationRequested(cancellationToken);

                    if (domainConnectionSettings.SyncSettings.UsersSettings.Enabled)
                    {
                        _logger.Info("Sincronia de usuários ativada.");
                        _agentSdkManager.LogInformation("User sync enabled.");

                        // The user step receives the accounts and groups found earlier in this
                        // run, or empty lists when those steps were disabled.
                        usersSyncResult = _usersSynchronizationService
                            .GetSynchronizedUsers(domain, 
                                                domainConnectionSettings, 
                                                currentAccountList,
                                                currentGroupList,
                                                cancellationToken);

                        AddBasesWithError(_usersSynchronizationService.GetBasesDNWithError());
                    }

                    CheckForCancelationRequested(cancellationToken);

                    // As an example, accounts reporting [A, B] and groups reporting [B] give A, B,
                    // B, which this turns into A, B with a count of 2.
                    _basesDNWithError = _basesDNWithError.Distinct().ToList();

                    if (_basesDNWithError.Any())
                    {
                        
                        _logger.Info(string.Format("Existem {0} filtros configurados com erro.", _basesDNWithError.Count));
                        _agentSdkManager.LogWarning(string.Format("There are {0} filters configured with error.", _basesDNWithError.Count));
                    }

                    // The writer receives the deduplicated list together with any null results
                    // from disabled steps.
                    _ldapSyncResultWriter.WriteSynchronizationResult(domainConnectionSettings, accountsSyncResult, groupsSyncResult, usersSyncResult, syncExecutionInfo, _basesDNWithError);

                    _agentSdkManager.LogInformation("End of the domain sync process.");
                    _agentSdkManager.EventInformation("LDAP sync", "End of the domain sync process.");
                    
                    _logger.Info("Fim do processo de sincronia do domínio.");
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Falha no processo de sincronia. Descrição: {0}", ex);
                    _agentSdkManager.LogError(string.Format("Sync process failed. Description: {0}", ex));
                    
                    _agentSdkManager.EventError("LDAP sync", ex.Message);
                    // A bare throw keeps the original stack trace for the caller.
                    throw;
                }
            }

        }

        /// <summary>
        /// Returns false while the last batch for the domain is still written, sent or processed but
        /// not committed. A failed batch marked CancelPending is cancelled and replaced. With no
        /// batch at all, a sync may start.
        /// </summary>
        public bool ShouldStartNewSync(DomainConnectionSettings domainConnectionSettings)
        {
            // This method opens its own cache unit of work, separate from the one used by a sync
            // run.
            using (var unitOfWorkPendingSyncFiles = _ldapSyncCacheUnitOfWorkFactory.Create())
            {
                var syncFileBatch = unitOfWorkPendingSyncFiles.SyncFileBatches
                    .RetrieveLastFromDomain(domainConnectionSettings.DomainName);

                if (syncFileBatch == null)
                    return true;

                switch (syncFileBatch.Status)
                {
                    // Batches still on their way block new syncs, unlike committed, failed and
                    // canceled batches, which allow them.
                    case Domain.Entities.SyncFileBatchStatus.FilesWritten:
                    case Domain.Entities.SyncFileBatchStatus.FilesSent:
                    case Domain.Entities.SyncFileBatchStatus.FilesProcessed:
                        return false;
                    case Domain.Entities.SyncFileBatchStatus.Committed:
                    case Domain.Entities.SyncFileBatchStatus.ServerFailure:
                    case Domain.Entities.SyncFileBatchStatus.Canceled:
                    case Domain.Entities.SyncFileBatchStatus.LocalFailure:
                        return true;
                    // These cases match only these exact flag combinations:
                    // LocalFailure|CancelPending or ServerFailure|CancelPending cancels the batch
                    // through the sender and then allows a new sync. Any other value, for example
                    // FilesSent|CancelPending, falls to the default case.
                    case Domain.Entities.SyncFileBatchStatus.LocalFailure | Domain.Entities.SyncFileBatchStatus.CancelPending:
                    case Domain.Entities.SyncFileBatchStatus.ServerFailure | Domain.Entities.SyncFileBatchStatus.CancelPending:
                        _dataCenterSynchronizationSender.CancelSyncFileBatch(syncFileBatch);
                        return true;
                    default:
                        // An unlisted status stops the check with an ArgumentException instead of
                        // allowing or blocking a sync.
                        throw new ArgumentException(string.Format("Invalid sync file batch status: {0}", syncFileBatch.Status.ToString()));
                }
            }
        }

        /// <summary>
        /// The exception thrown here carries no token. When called from SyncLdapDomain, it passes
        /// through that method's catch, is logged as a sync failure and is rethrown.
        /// </summary>
        private void CheckForCancelationRequested(CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                _logger.Info("Sincronia cancelada.");
                _agentSdkManager.LogInformation("Sync canceled.");
                throw new OperationCanceledException();
            }
        }

        /// <summary>
        /// IsWorking is called for its exceptions: a Portal360ServerApiException becomes a
        /// ServerInoperantException that keeps the original as its inner exception. Only after that
        /// does a false EnterpriseExists raise EnterpriseDoesNotExistException.
        /// </summary>
        private void ValidateEnterprise()
        {
            try
            {
                _dataCenterStatusService.IsWorking();
            }
            catch (Portal360ServerApiException ex)
            {
                throw new ServerInoperantException("Files Input Api not found.", ex);
            }

            if (!_dataCenterStatusService.EnterpriseExists())
                throw new EnterpriseDoesNotExistException("Enterprise does not exist on 360 server.");
        }


        /// <summary>
        /// A null list is accepted and adds nothing. Duplicates are kept here and removed only by
        /// the Distinct call near the end of SyncLdapDomain.
        /// </summary>
        private void AddBasesWithError(List<string> basesWithError)
        {
            if (basesWithError != null)
            {
                foreach (var f in basesWithError)
                {
                    _basesDNWithError.Add(f);
                }
            }
            
        }
        
    }
}
