// Stand-in for Amib.Threading (SmartThreadPool 2.x): the work-item types that 076's monitoring
// pass and 068's range search use: WorkItemCallback, WorkItemInfo (with its passive timeout),
// IWaitableResult and IWorkItemResult.
using System;
using System.Threading;

namespace Amib.Threading
{
    /// <summary>
    /// The method a work item runs; its return value is the work item's result.
    /// </summary>
    public delegate object WorkItemCallback(object state);

    /// <summary>
    /// Options of one work item.
    /// </summary>
    public class WorkItemInfo
    {
        /// <summary>
        /// Passive timeout in milliseconds, counted from the moment the item is queued; 0 or less
        /// means none. Once it has passed, an item that has not completed reports IsCanceled, an
        /// item still waiting in the queue is never started, and a running item is not
        /// interrupted (SmartThreadPool.Shutdown aborts the threads still running).
        /// </summary>
        public int Timeout { get; set; }
    }

    /// <summary>
    /// Something that can be waited on for a work item's end.
    /// </summary>
    public interface IWaitableResult
    {
        IWorkItemResult GetWorkItemResult();
    }

    /// <summary>
    /// State of a queued work item.
    /// </summary>
    public interface IWorkItemResult : IWaitableResult
    {
        /// <summary>True once the callback has returned (or thrown).</summary>
        bool IsCompleted { get; }

        /// <summary>True once the item was cancelled: its timeout passed before it completed, or
        /// the pool was shut down before it completed.</summary>
        bool IsCanceled { get; }
    }

    internal enum WorkItemState
    {
        Queued,
        InProgress,
        Completed,
        Canceled
    }

    internal sealed class WorkItem : IWorkItemResult
    {
        private readonly WorkItemCallback _callback;
        private readonly object _state;
        private readonly long _expirationTicks;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private WorkItemState _workItemState = WorkItemState.Queued;

        internal WorkItem(WorkItemInfo info, WorkItemCallback callback, object state)
        {
            _callback = callback;
            _state = state;
            _expirationTicks = info != null && info.Timeout > 0
                ? DateTime.UtcNow.Ticks + info.Timeout * TimeSpan.TicksPerMillisecond
                : long.MaxValue;
        }

        internal object Result { get; private set; }

        internal Exception Exception { get; private set; }

        public IWorkItemResult GetWorkItemResult()
        {
            return this;
        }

        public bool IsCompleted
        {
            get { return GetState() == WorkItemState.Completed; }
        }

        public bool IsCanceled
        {
            get { return GetState() == WorkItemState.Canceled; }
        }

        private WorkItemState GetState()
        {
            lock (this)
            {
                if (_workItemState != WorkItemState.Completed && _workItemState != WorkItemState.Canceled &&
                    DateTime.UtcNow.Ticks > _expirationTicks)
                {
                    _workItemState = WorkItemState.Canceled;
                }
                return _workItemState;
            }
        }

        /// <summary>
        /// Marks the item as running; false when it was cancelled (or timed out) while queued.
        /// </summary>
        internal bool TryStart()
        {
            lock (this)
            {
                if (GetState() != WorkItemState.Queued)
                {
                    _done.Set();
                    return false;
                }
                _workItemState = WorkItemState.InProgress;
                return true;
            }
        }

        internal void Execute()
        {
            try
            {
                Result = _callback(_state);
            }
            catch (ThreadAbortException)
            {
                Cancel();
                throw;
            }
            catch (Exception e)
            {
                Exception = e;
            }

            lock (this)
            {
                if (_workItemState == WorkItemState.InProgress)
                    _workItemState = WorkItemState.Completed;
            }
            _done.Set();
        }

        internal void Cancel()
        {
            lock (this)
            {
                if (_workItemState != WorkItemState.Completed)
                    _workItemState = WorkItemState.Canceled;
            }
            _done.Set();
        }

        internal void Wait()
        {
            _done.WaitOne();
        }
    }
}
