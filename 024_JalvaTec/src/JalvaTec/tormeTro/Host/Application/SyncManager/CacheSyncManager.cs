/*
 * Schedules cache synchronizations so that only one runs at a time. QueueSync builds one task per
 * cache type and stores it in a priority queue. A one-minute timer and SyncNow each start
 * StartNextSync on a background task when nothing is running. StartNextSync takes a static lock,
 * dequeues the next task, sets IsCacheSyncRunning in the parameter store, runs the task to the
 * end, and records Canceled or Failed status on error. _onGoingSync, which the timer, callers and
 * the worker all share, names the type in progress, and the status kept by the execution info
 * service decides whether a new run may begin.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using JalvaTec.tormeTro.Host.Application.SyncManager.CacheSync;
using JalvaTec.tormeTro.Host.Application.SyncManager.Interfaces;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Application.SyncManager
{
    public class CacheSyncManager
    {
        #region Fields

        /// <summary>
        /// This is a CacheTaskQueue. Enqueue, Contains and Dequeue are called under _queueLock.
        /// </summary>
        private readonly ITaskQueue<ICacheSyncTask> _syncQueue;
        private readonly ICacheSynchronizationManager _cacheSynchronizationManager;
        private readonly ICacheSyncExecutionInfoService _cacheSyncExecutionInfoService;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly Logger _logger;

        /// <summary>
        /// Calls DequeueTask 5 seconds after construction, then once a minute.
        /// </summary>
        private readonly Timer _dequeuerTimer;

        /// <summary>
        /// Holds the task taken from the queue, or null between runs, because StartNextSync's
        /// finally block clears it.
        /// </summary>
        private ICacheSyncTask _onGoingSync;

        private readonly object _queueLock = new object();

        #endregion Fields

        #region Constructor

        public CacheSyncManager(ICacheSynchronizationManager cacheSynchronizationManager, ICacheSyncExecutionInfoService cacheSyncExecutionInfoService, IHostUnitOfWorkFactory hostUnitOfWorkFactory)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _syncQueue = new CacheSync.CacheTaskQueue();
            _cacheSynchronizationManager = cacheSynchronizationManager;
            _cacheSyncExecutionInfoService = cacheSyncExecutionInfoService;
            _logger = Logger.GetLogger(LogType.Sync);
            _dequeuerTimer = new Timer(DequeueTask, null,
                    TimeSpan.FromSeconds(5), TimeSpan.FromMinutes(1));

        }
        #endregion Constructor

        #region Methods

        private void DequeueTask(Object state)
        {
            // Stops the timer while the callback runs so that ticks cannot overlap. It is rearmed
            // for one minute at the end.
            _dequeuerTimer.Change(Timeout.Infinite, Timeout.Infinite);

            // Starts a worker only when no run holds the static flag and the stored status reports
            // the current task done. Otherwise this tick does nothing and the next tick tries
            // again.
            if (_isSyncRunning == false && OnGoingSyncIsCompleted())
            {
                Task.Factory.StartNew((() =>
                {
                    StartNextSync();
                }));
            }
            _dequeuerTimer.Change(TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// Priority -1 means high and 1 means normal, and CacheTaskQueue serves -1 first. The Task
        /// built by GetTaskSyncType passes this task's own cancellation token into ExecuteSync.
        /// </summary>
        public void QueueSync(CacheSyncType syncType, bool highPriority = false)
        {
            CacheSyncTask cacheSyncTask = new CacheSyncTask();
            cacheSyncTask.Priority = highPriority ? -1 : 1;
            cacheSyncTask.Task = GetTaskSyncType(syncType, cacheSyncTask);

            cacheSyncTask.ExecutionInfo = new CacheSyncExecutionInfo
            {
                CacheType = syncType.ToString()
            };

            // Equals compares only CacheType, so a request for the type already in progress is
            // dropped instead of being queued behind it.
            if (_onGoingSync == null || cacheSyncTask.Equals(_onGoingSync) == false)
            {
                lock (_queueLock)
                {
                    if (_syncQueue.Contains(cacheSyncTask) == false)
                    {
                        _syncQueue.Enqueue(cacheSyncTask);
                        // The new execution info is stored as soon as the task is queued, before
                        // the task runs.
                        _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(cacheSyncTask.ExecutionInfo);
                    }
                }
            }
        }

        /// <summary>
        /// A request for the type already running is ignored. With forceSync, a running sync of a
        /// different type is cancelled through its token, and the new type is then queued at high
        /// priority.
        /// </summary>
        public void SyncNow(bool forceSync, CacheSyncType syncType)
        {
            if (_onGoingSync != null && _onGoingSync.ExecutionInfo.CacheType == syncType.ToString())
            {
                return;
            }
            else if (forceSync && _onGoingSync != null)
            {
                _onGoingSync.Cancel();
            }

            // If the same type is already waiting, QueueSync leaves the existing task where it is,
            // with its old priority.
            QueueSync(syncType, highPriority: true);

            // If a sync is still running, the queued task is not started here. A later timer tick
            // picks it up once that run finishes.
            if (OnGoingSyncIsCompleted())
            {
                Task.Factory.StartNew((() =>
                {
                    StartNextSync();
                }));
            }
        }

        /// <summary>
        /// Holds a static lock, so only one cache sync runs at a time across all instances; the
        /// IsCacheSyncRunning parameter is set to true before running.
        /// </summary>
        private void StartNextSync()
        {
            // A second call, from the timer or from SyncNow, waits here until the current run ends
            // and then dequeues the next task.
            lock (_padlock)
            {
                // Set inside the lock so that the timer callback skips starting another worker
                // while this run is in progress.
                _isSyncRunning = true;
                try
                {
                    lock (_queueLock)
                    {
                        // Dequeue returns null when the queue is empty, and then the run only
                        // resets the flags in the finally block.
                        _onGoingSync = _syncQueue.Dequeue();
                    }
                    if (_onGoingSync != null)
                    {
                        _logger.Debug("Starting new sync");

                        // Records in the parameter store that a cache sync is in progress, and
                        // commits before the task starts.
                        using (var unitOfWork = _hostUnitOfWorkFactory.Create())
                        {
                            var syncDoingParameter = ParameterFactory.GetParameter(Domain.ParametersModule.ParameterType.IsCacheSyncRunning);
                            syncDoingParameter.ParameterValue = Convert.ToString(true);
                            unitOfWork.Parameters.Save(syncDoingParameter);
                            unitOfWork.Commit();
                        }

                        if (_onGoingSync.ExecutionInfo != null)
                        {
                            _logger.DebugFormat("Dequeued {0}", _onGoingSync.ExecutionInfo.CacheType.ToString());
                        }
                        // Task.Wait wraps errors in an AggregateException, which is why the catch
                        // block looks at InnerException to detect cancellation.
                        _onGoingSync.Run();
                        _logger.Debug("Finished");
                    }
                }

                catch (Exception ex)
                {
                    if (_onGoingSync != null)
                    {
                        // An OperationCanceledException as the inner exception, as happens after
                        // Cancel, is recorded as Canceled. Any other error is recorded as Failed
                        // together with the exception.
                        if (ex.InnerException != null && ex.InnerException.GetType().Equals(typeof(System.OperationCanceledException)))
                        {
                            _onGoingSync.ExecutionInfo.UpdateStatus(CacheSyncStatus.Canceled);
                            _logger.InfoFormat("A sincronia foi cancelada.");
                        }
                        else
                        {
                            _onGoingSync.ExecutionInfo.UpdateStatus(CacheSyncStatus.Failed, ex);
                            _logger.ErrorFormat("Falha ao executar sincronia - Exception: {0}", ex);
                        }

                        _cacheSyncExecutionInfoService.UpdateSyncExecutionInfo(_onGoingSync.ExecutionInfo);
                    }
                    else
                    {
                        _logger.InfoFormat("Ocorreu um erro ao executar a sincronia.");
                    }

                }
                finally
                {
                    _onGoingSync = null;
                    _isSyncRunning = false;
                    // IsCacheSyncRunning is reset to false only when nothing else is queued, so it stays
                    // true between back-to-back syncs.
                    if (_syncQueue.Count == 0)
                    {
                        using (var unitOfWork = _hostUnitOfWorkFactory.Create())
                        {
                            var syncDoingParameter = ParameterFactory.GetParameter(Domain.ParametersModule.ParameterType.IsCacheSyncRunning);
                            syncDoingParameter.ParameterValue = Convert.ToString(false);
                            unitOfWork.Parameters.Save(syncDoingParameter);
                            unitOfWork.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when there is no current task or it has no execution info. Otherwise it
        /// parses the stored cache type string back into CacheSyncType, ignoring case, and looks up
        /// the last stored status for that type.
        /// </summary>
        private bool OnGoingSyncIsCompleted()
        {
            _logger.Debug("Checking for completion");
            if (_onGoingSync != null && _onGoingSync.ExecutionInfo != null)
            {
                // Enum.Parse throws ArgumentException if CacheType is not the name of a
                // CacheSyncType member.
                var cacheType = (CacheSyncType)Enum.Parse(typeof(CacheSyncType), _onGoingSync.ExecutionInfo.CacheType, true);
                var syncExecutionInfo = _cacheSyncExecutionInfoService.RetrieveLastStatusByType(cacheType);

                if (syncExecutionInfo == null)
                    _logger.Debug("syncExecutionInfo null ");
                else
                    _logger.DebugFormat("syncexecutioninfo {0} - {1}", syncExecutionInfo.CacheType.ToString(), syncExecutionInfo.Status.ToString());

                // Processing counts as completed here, as does having no stored status at all being
                // false.
                return (syncExecutionInfo != null &&
                (syncExecutionInfo.Status == CacheSyncStatus.Failed ||
                 syncExecutionInfo.Status == CacheSyncStatus.Canceled ||
                 syncExecutionInfo.Status == CacheSyncStatus.FinishedSuccessfully ||
                 syncExecutionInfo.Status == CacheSyncStatus.Processing
                 )
                 );
            }

            _logger.Debug("Ongoing sync null or executioninfo null");
            return true;
        }
        #endregion Methods

        #region Task Generators

        /// <summary>
        /// Builds a Task that has not been started. CacheSyncTask.Run starts it and waits for it.
        /// The token comes from syncTask's own CancellationTokenSource, so calling Cancel on that
        /// task reaches ExecuteSync.
        /// </summary>
        private Task GetTaskSyncType(CacheSyncType syncType, CacheSyncTask syncTask)
        {
            return new Task(() =>
            {
                _cacheSynchronizationManager.ExecuteSync(syncType, syncTask.CancellationToken.Token);
            });
        }

        #endregion Task Generators

        private static object _padlock = new object();
        /// <summary>
        /// Static, so every instance's timer sees a run that any other instance has started.
        /// </summary>
        private static bool _isSyncRunning = false;

    }
}
