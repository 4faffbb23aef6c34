/*
 * Wraps one cache sync as a Task that has not been started, together with its own cancellation
 * source and execution info. Run starts the Task and blocks until it ends. Cancel signals the
 * token. Two tasks count as equal when their cache types match, which is how the queue and the
 * manager spot duplicates.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using tormeTro.Host.Application.SyncManager.Interfaces;
using JalvaTec.tormeTro.Host.Application.SyncManager.Interfaces;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using tormeTro.Host.CacheSyncManager.Contracts;

namespace JalvaTec.tormeTro.Host.Application.SyncManager
{
    public class CacheSyncTask : ICacheSyncTask
    {
        #region Constructor

        public CacheSyncTask()
        {
            ExecutionInfo = new CacheSyncExecutionInfo();
            CancellationToken = new CancellationTokenSource();
        }
        #endregion Constructor

        #region ISyncTask

        public Task Task { get; set; }
        /// <summary>
        /// A new source is created for each task in the constructor, and the manager's task body
        /// reads its Token, so Cancel affects only this task's sync.
        /// </summary>
        public CancellationTokenSource CancellationToken { get; private set; }
        public CacheSyncExecutionInfo ExecutionInfo { get; set; }

        #endregion ISyncTask

        #region IQueableTask
        public DateTime QueuedDate { get; set; }
        public int Priority { get; set; }
        #endregion IQueableTask

        #region Public Methods

        public void Run()
        {
            try
            {
                Task.Start();
                // Wait rethrows a failure or a cancellation as an AggregateException. The Task is
                // disposed in either case, so each Task object runs at most once.
                Task.Wait();
            }
            finally
            {
                Task.Dispose();
            }
        }

        public void Cancel()
        {
            CancellationToken.Cancel(true);
        }

        #endregion Public Methods

        #region Overridden Methods

        public override bool Equals(object obj)
        {
            var otherSyncTask = (CacheSyncTask)obj;
            // Only CacheType is compared, so two tasks with different priorities or dates are
            // still equal.
            return this.ExecutionInfo.CacheType == otherSyncTask.ExecutionInfo.CacheType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion Overridden Methods
    }
}
