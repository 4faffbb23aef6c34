/*
 * Wraps one LDAP domain sync: the domain connection settings, a Task that has not been started,
 * its own cancellation source, and its execution info. Run starts the Task, blocks until it ends,
 * lets errors out as AggregateException, and disposes the Task. Cancel signals the token that the
 * manager's task bodies pass to the LDAP read.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using tormeTro.Host.Application.SyncManager.Interfaces;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using tormeTro.Host.Application.SyncManager.Interfaces.Common;

namespace tormeTro.Host.Application.SyncManager
{
    public class SyncTask : ISyncTask
    {
        #region Constructor

        public SyncTask(DomainConnectionSettings domainConnectionSettings)
        {
            DomainConnectionSettings = domainConnectionSettings;
            ExecutionInfo = new SyncExecutionInfo();
            CancellationToken = new CancellationTokenSource();
        }

        #endregion Constructor

        #region ISyncTask

        /// <summary>
        /// Settable so that the manager can swap in a send-only Task before queuing the same
        /// SyncTask again.
        /// </summary>
        public Task Task { get; set; }
        public CancellationTokenSource CancellationToken { get; private set; }
        public SyncExecutionInfo ExecutionInfo { get; set; }

        #endregion ISyncTask

        #region IQueableTask

        public DateTime QueuedDate { get; set; }
        public int Priority { get; set; }
        public DomainConnectionSettings DomainConnectionSettings { get; set; }

        #endregion IQueableTask

        #region Public Methods

        public void Run()
        {
            try
            {
                Task.Start();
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
    }
}
