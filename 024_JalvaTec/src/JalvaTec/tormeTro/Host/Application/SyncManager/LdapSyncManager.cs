/*
 * Runs LDAP domain synchronizations one at a time and passes their results to a data center
 * sender. QueueSync and SyncNow build a SyncTask for each set of domain connection settings and
 * place it in a priority queue. A one-minute timer commits processed result batches for the
 * current task and, like SyncNow, starts StartNextSync on a background task once the stored status
 * shows that task has finished. StartNextSync, under a static lock, dequeues and runs one task. It
 * records Canceled or Failed, or, when the server is under maintenance, Processing with a resend
 * queued.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using tormeTro.Host.Application.SyncManager;
using tormeTro.Host.Application.SyncManager.Interfaces;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host.Application.SyncManager
{
    public class LdapSyncManager
    {
        #region Fields

        private readonly ILdapSynchronizationManager _ldapSynchronizationManager;
        private readonly ISyncExecutionInfoService _syncExecutionInfoService;
        private readonly IDataCenterSynchronizationSender _dataCenterSynchronizationSender;
        private readonly ISynchronizationCommitter _synchronizationCommitter;
        private readonly IDomainObjectService _domainObjectService;
        /// <summary>
        /// This is a SyncTaskQueue. It throws ArgumentException for a task without connection
        /// settings and for a second force sync of the same domain.
        /// </summary>
        private readonly ITaskQueue<ISyncTask> _syncQueue;
        private readonly Logger _logger;

        private readonly Timer _ldapSyncCommitterTimer;

        /// <summary>
        /// The task last dequeued. It is not cleared after a run, so it points at the finished task
        /// until the next dequeue, and the timer and completion check keep using it.
        /// </summary>
        private ISyncTask _onGoingSync;

        private readonly object _queueLock = new object();

        #endregion Fields

        #region Properties

        /// <summary>
        /// True while the stored status of the last dequeued task shows it has not finished.
        /// </summary>
        public bool IsProcessing
        {
            get
            {
                return !OnGoingSyncIsCompleted();
            }
        }

        #endregion Properties

        #region Constructor

        public LdapSyncManager(ILdapSynchronizationManager ldapSynchronizationManager, ISyncExecutionInfoService syncExecutionInfoService, IDataCenterSynchronizationSender dataCenterSynchronizationSender, ISynchronizationCommitter synchronizationCommitter, IDomainObjectService domainObjectService)
        {
            _ldapSynchronizationManager = ldapSynchronizationManager;
            _syncExecutionInfoService = syncExecutionInfoService;
            _dataCenterSynchronizationSender = dataCenterSynchronizationSender;
            _synchronizationCommitter = synchronizationCommitter;
            _domainObjectService = domainObjectService;
            _logger = Logger.GetLogger(LogType.LDAP);
            // Stored statuses are cleared at start-up. A failure is only logged, so construction
            // still succeeds.
            ClearSyncExecutionInfos();
            _syncQueue = new SyncTaskQueue();

            // The first tick comes 5 seconds after construction, then one every minute.
            _ldapSyncCommitterTimer = new Timer(CommitSyncFileBatchesToDatabase, null,
                TimeSpan.FromSeconds(5), TimeSpan.FromMinutes(1));
        }

        private void ClearSyncExecutionInfos()
        {

            try
            {
                _syncExecutionInfoService.ClearAllSyncExecutionInfos();
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Falha ao limpar os status de sincronia no banco. Exception: {0}", ex);
            }

        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Enqueues even when a task for the same domain is already waiting. Priority is -1 for
        /// high and 1 for normal. The task sends pending batches first, then reads the domain if a
        /// new sync is due and sends again.
        /// </summary>
        public void QueueSync(DomainConnectionSettings domainConnectionSettings, bool highPriority = false)
        {
            if (domainConnectionSettings == null)
            {
                throw new ArgumentNullException("domainConnectionSettings");
            }

            var syncTask = new SyncTask(domainConnectionSettings);
            syncTask.Priority = highPriority ? -1 : 1;
            syncTask.ExecutionInfo = new SyncExecutionInfo
            {
                DomainName = domainConnectionSettings.DomainName
            };

            syncTask.Task = GetLdapSyncAndSendTask(syncTask, domainConnectionSettings, syncTask.ExecutionInfo);
            lock (_queueLock)
            {
                _syncQueue.Enqueue(syncTask);
            }
        }

        /// <summary>
        /// Priority -2 sorts ahead of -1 and 1 in SyncTaskQueue, so a force sync is served before
        /// every other waiting task. If a force sync for the same domain is already waiting,
        /// Enqueue throws ArgumentException, which is logged here and the request dropped.
        /// </summary>
        private void QueueForceSync(DomainConnectionSettings domainConnectionSettings)
        {
            if (domainConnectionSettings == null)
            {
                throw new ArgumentNullException("domainConnectionSettings");
            }

            var syncTask = new SyncTask(domainConnectionSettings);
            syncTask.Priority = -2;
            syncTask.ExecutionInfo = new SyncExecutionInfo
            {
                DomainName = domainConnectionSettings.DomainName
            };

            syncTask.Task = GetLdapForceSyncTask(syncTask, domainConnectionSettings, syncTask.ExecutionInfo);
            try
            {
                lock (_queueLock)
                {
                    _syncQueue.Enqueue(syncTask);
                }
            }
            catch (ArgumentException ex)
            {
                _logger.Info(ex.Message);
            }
        }

        /// <summary>
        /// With forceSync, the last dequeued task is cancelled and a force sync is queued.
        /// Otherwise a normal sync is queued at high priority. A worker starts now only if the
        /// current run is reported finished; otherwise the timer starts it later.
        /// </summary>
        public void SyncNow(bool forceSync, DomainConnectionSettings domainConnectionSettings)
        {
            if (forceSync)
            {
                if (_onGoingSync != null)
                {
                    _onGoingSync.Cancel();
                }
                QueueForceSync(domainConnectionSettings);
            }
            else
            {
                QueueSync(domainConnectionSettings, highPriority: true);
            }

            if (OnGoingSyncIsCompleted())
            {
                Task.Factory.StartNew((() =>
                {
                    StartNextSync();
                }));
            }
        }

        private void StartNextSync()
        {
            // Static lock: starts from the timer and from SyncNow run one after another, and each
            // dequeues its own task.
            lock (_padlock)
            {
                try
                {
                    lock (_queueLock)
                    {
                        // Null when the queue is empty, and then nothing runs and no status is
                        // written.
                        _onGoingSync = _syncQueue.Dequeue();
                    }
                    if (_onGoingSync != null)
                    {
                        try
                        {
                            _onGoingSync.Run();
                        }
                        catch (AggregateException aggregateException)
                        {
                            // A Portal360ServerApiException inside the AggregateException is
                            // rethrown on its own so that the handler below catches it. Any other
                            // error is rethrown unchanged.
                            var apiException = aggregateException.InnerException as Portal360ServerApiException;
                            if (apiException == null)
                            {
                                throw;
                            }
                            throw apiException;
                        }
                    }
                }
                catch (Portal360ServerApiException ex)
                {
                    // When the server is unavailable, the status stays Processing and only the send
                    // step is queued again at priority -1, so results already gathered are resent
                    // without a new LDAP read.
                    if (ex.Type == Portal360ServerApiExceptionType.DatabaseUnderMaintenance)
                    {
                        _logger.InfoFormat("Falha ao executar sincronia. Servidor indisponível - Exception: {0}", ex);
                        _onGoingSync.ExecutionInfo.UpdateStatus(SyncStatus.Processing);
                        _syncExecutionInfoService.UpdateSyncExecutionInfo(_onGoingSync.ExecutionInfo);

                        _onGoingSync.Priority = -1; //So we can send the sync ASAP
                        // A new Task is assigned because Run disposed the previous one. The same
                        // SyncTask, keeping its execution info, goes back in the queue.
                        _onGoingSync.Task = GetSendPendingSyncFilesTask(_onGoingSync.DomainConnectionSettings, _onGoingSync.ExecutionInfo);
                        lock (_queueLock)
                        {
                            _syncQueue.Enqueue(_onGoingSync);
                        }
                    }
                    else
                    {
                        // Any other server API error ends the task as Failed, with no retry.
                        _logger.ErrorFormat("Falha ao executar sincronia - Exception: {0}", ex);
                        _onGoingSync.ExecutionInfo.UpdateStatus(SyncStatus.Failed, ex);
                        _syncExecutionInfoService.UpdateSyncExecutionInfo(_onGoingSync.ExecutionInfo);
                    }
                }
                catch (Exception ex)
                {
                    // Cancellation arrives wrapped by Task.Wait, so the inner exception is
                    // checked. Any other error records Failed together with the exception.
                    if (ex.InnerException != null && ex.InnerException.GetType().Equals(typeof(System.OperationCanceledException)))
                    {
                        _onGoingSync.ExecutionInfo.UpdateStatus(SyncStatus.Canceled);
                        _logger.InfoFormat("A sincronia foi cancelada.");
                    }
                    else
                    {
                        _onGoingSync.ExecutionInfo.UpdateStatus(SyncStatus.Failed, ex);
                        _logger.ErrorFormat("Falha ao executar sincronia - Exception: {0}", ex);
                    }

                    _syncExecutionInfoService.UpdateSyncExecutionInfo(_onGoingSync.ExecutionInfo);
                }
            }
        }

        /// <summary>
        /// Returns true when there is no task or no execution info. Otherwise the stored record for
        /// the task's id decides through HasFinished. For example, id 0 with no record counts as
        /// not finished, and id 7 with no record counts as finished.
        /// </summary>
        private bool OnGoingSyncIsCompleted()
        {
            if (_onGoingSync != null && _onGoingSync.ExecutionInfo != null)
            {
                var syncExecutionInfo = _syncExecutionInfoService.Retrieve(_onGoingSync.ExecutionInfo.SyncExecutionInfoID);

                if (syncExecutionInfo != null)
                {
                    return syncExecutionInfo.HasFinished();
                }

                //If SyncExecutionInfo already has an id, it has already been inserted in the database and it is therefore finished
                return _onGoingSync.ExecutionInfo.SyncExecutionInfoID > 0;
            }

            return true;
        }

        /// <summary>
        /// The timer pauses, commits result batches for the last dequeued task, starts the next run
        /// if that task is finished, then rearms for one minute. Exceptions are caught and logged
        /// so that the rearm at the end still runs.
        /// </summary>
        private void CommitSyncFileBatchesToDatabase(Object state)
        {
            try
            {
                _ldapSyncCommitterTimer.Change(Timeout.Infinite, Timeout.Infinite);

                if (_onGoingSync != null)
                {
                    // Pending batches are completed before processed batches are committed, on
                    // every tick while a task is set.
                    _synchronizationCommitter.TryCompletePendingSyncFileBatches(_onGoingSync.DomainConnectionSettings, _onGoingSync.ExecutionInfo);
                    _synchronizationCommitter.CommitProcessedSyncFileBatches(_onGoingSync.DomainConnectionSettings, _onGoingSync.ExecutionInfo);
                }

                if (OnGoingSyncIsCompleted())
                {
                    Task.Factory.StartNew((() =>
                    {
                        StartNextSync();
                    }));
                }

            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("Falha ao persistir resultado da sincronia. Descrição: {0}", ex);
            }

            _ldapSyncCommitterTimer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }
        #endregion Methods

        #region Task Generators

        /// <summary>
        /// Sends batches left over from earlier runs first. Then, if ShouldStartNewSync allows, it
        /// reads the domain using the task's token and sends the new batches.
        /// </summary>
        private Task GetLdapSyncAndSendTask(SyncTask syncTask, DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
        {
            return new Task(() =>
            {
                _dataCenterSynchronizationSender.SendPendingSyncFileBatches(domainConnectionSettings, syncExecutionInfo);

                if (_ldapSynchronizationManager.ShouldStartNewSync(domainConnectionSettings))
                {
                    _ldapSynchronizationManager.SyncLdapDomain(domainConnectionSettings, syncTask.CancellationToken.Token, syncExecutionInfo);
                    _dataCenterSynchronizationSender.SendPendingSyncFileBatches(domainConnectionSettings, syncExecutionInfo);
                }
            });
        }

        private Task GetSendPendingSyncFilesTask(DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
        {
            return new Task(() =>
            {
                _dataCenterSynchronizationSender.SendPendingSyncFileBatches(domainConnectionSettings, syncExecutionInfo);
            });
        }

        /// <summary>
        /// Works like GetLdapSyncAndSendTask, except that the domain's stored objects are removed
        /// by name before the fresh read.
        /// </summary>
        private Task GetLdapForceSyncTask(SyncTask syncTask, DomainConnectionSettings domainConnectionSettings, SyncExecutionInfo syncExecutionInfo)
        {
            return new Task(() =>
            {
                _dataCenterSynchronizationSender.SendPendingSyncFileBatches(domainConnectionSettings, syncExecutionInfo);

                if (_ldapSynchronizationManager.ShouldStartNewSync(domainConnectionSettings))
                {
                    _domainObjectService.RemoveDomain(domainConnectionSettings.DomainName);
                    _ldapSynchronizationManager.SyncLdapDomain(domainConnectionSettings, syncTask.CancellationToken.Token, syncExecutionInfo);
                    _dataCenterSynchronizationSender.SendPendingSyncFileBatches(domainConnectionSettings, syncExecutionInfo);
                }
            });
        }
        #endregion Task Generators

        /// <summary>
        /// Static, so runs are serialised across every LdapSyncManager instance. It is a separate
        /// lock from CacheSyncManager's _padlock, so a cache sync and an LDAP sync can run at the
        /// same time.
        /// </summary>
        private static object _padlock = new object();
    }
}
