// Stand-in for Amib.Threading (SmartThreadPool 2.x): the pool that 076's monitoring pass and 068's
// range search queue their printers and addresses into. It runs the work items on its own
// background threads, never more at once than Concurrency (the maximum number of worker threads),
// starting threads as items wait and ending a thread once it has been idle for the idle timeout.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    /// <summary>
    /// A thread pool with its own worker threads and a limit on how many run at once.
    /// </summary>
    public class SmartThreadPool : IDisposable
    {
        /// <summary>Default idle timeout of a worker thread, in milliseconds.</summary>
        public const int DefaultIdleTimeout = 60 * 1000;

        /// <summary>Default maximum number of worker threads.</summary>
        public const int DefaultMaxWorkerThreads = 25;

        private readonly object _sync = new object();
        private readonly Queue<WorkItem> _queue = new Queue<WorkItem>();
        private readonly Dictionary<Thread, WorkItem> _workers = new Dictionary<Thread, WorkItem>();
        private readonly int _idleTimeout;
        private int _maxWorkerThreads;
        private int _idleWorkers;
        private bool _shutdown;
        private bool _disposed;

        public SmartThreadPool()
            : this(DefaultIdleTimeout, DefaultMaxWorkerThreads)
        {
        }

        /// <param name="idleTimeout">Milliseconds an idle worker thread waits for work before it ends.</param>
        /// <param name="maxWorkerThreads">Maximum number of worker threads.</param>
        public SmartThreadPool(int idleTimeout, int maxWorkerThreads)
        {
            if (maxWorkerThreads <= 0)
                throw new ArgumentOutOfRangeException("maxWorkerThreads");
            _idleTimeout = idleTimeout;
            _maxWorkerThreads = maxWorkerThreads;
        }

        /// <summary>
        /// How many work items may run at the same time: the maximum number of worker threads.
        /// </summary>
        public int Concurrency
        {
            get
            {
                lock (_sync)
                    return _maxWorkerThreads;
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value");
                lock (_sync)
                {
                    _maxWorkerThreads = value;
                    StartThreadsIfNeeded();
                }
            }
        }

        /// <summary>
        /// Queues <paramref name="callback"/> with the options of <paramref name="workItemInfo"/>.
        /// </summary>
        public IWorkItemResult QueueWorkItem(WorkItemInfo workItemInfo, WorkItemCallback callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");
            return Enqueue(new WorkItem(workItemInfo, callback, null));
        }

        /// <summary>
        /// Queues <paramref name="action"/> to be called with <paramref name="arg"/>.
        /// </summary>
        public IWorkItemResult QueueWorkItem<T>(Action<T> action, T arg)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            return Enqueue(new WorkItem(null, state => { action(arg); return null; }, null));
        }

        /// <summary>
        /// Waits until every work item has completed or been cancelled.
        /// </summary>
        public static bool WaitAll(IWaitableResult[] waitableResults)
        {
            if (waitableResults == null)
                throw new ArgumentNullException("waitableResults");
            foreach (IWaitableResult waitable in waitableResults)
                ((WorkItem)waitable.GetWorkItemResult()).Wait();
            return true;
        }

        /// <summary>
        /// Stops the pool: work items not yet started are cancelled, and worker threads still
        /// running a work item are aborted at once.
        /// </summary>
        public void Shutdown()
        {
            List<Thread> running;
            lock (_sync)
            {
                _shutdown = true;
                while (_queue.Count > 0)
                    _queue.Dequeue().Cancel();
                Monitor.PulseAll(_sync);
                running = new List<Thread>(_workers.Keys);
            }

            foreach (Thread thread in running)
            {
                if (thread == Thread.CurrentThread || !thread.IsAlive)
                    continue;
                try
                {
                    thread.Abort();
                }
                catch (ThreadStateException)
                {
                }
            }
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            if (!_shutdown)
                Shutdown();
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        private IWorkItemResult Enqueue(WorkItem workItem)
        {
            lock (_sync)
            {
                if (_disposed || _shutdown)
                    throw new ObjectDisposedException(GetType().FullName);
                _queue.Enqueue(workItem);
                StartThreadsIfNeeded();
                Monitor.Pulse(_sync);
            }
            return workItem;
        }

        // Called under _sync: starts threads while items wait that no idle thread will take, up to
        // the maximum.
        private void StartThreadsIfNeeded()
        {
            while (!_shutdown && _queue.Count > _idleWorkers && _workers.Count < _maxWorkerThreads)
            {
                Thread thread = new Thread(WorkerLoop);
                thread.IsBackground = true;
                thread.Name = "SmartThreadPool worker";
                _workers.Add(thread, null);
                _idleWorkers++;
                thread.Start();
            }
        }

        private void WorkerLoop()
        {
            Thread self = Thread.CurrentThread;
            try
            {
                while (true)
                {
                    WorkItem workItem;
                    lock (_sync)
                    {
                        // A thread beyond a lowered Concurrency ends instead of taking new work.
                        while (!_shutdown && (_queue.Count == 0 || _workers.Count > _maxWorkerThreads))
                        {
                            if (_workers.Count > _maxWorkerThreads)
                                return;
                            if (!Monitor.Wait(_sync, _idleTimeout) && _queue.Count == 0)
                                return;
                        }
                        if (_shutdown)
                            return;
                        workItem = _queue.Dequeue();
                        _idleWorkers--;
                        _workers[self] = workItem;
                    }

                    if (workItem.TryStart())
                        workItem.Execute();

                    lock (_sync)
                    {
                        _workers[self] = null;
                        _idleWorkers++;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            finally
            {
                lock (_sync)
                {
                    WorkItem current;
                    if (_workers.TryGetValue(self, out current))
                    {
                        if (current != null)
                            current.Cancel();
                        else
                            _idleWorkers--;
                        _workers.Remove(self);
                    }
                    StartThreadsIfNeeded();
                }
            }
        }
    }
}
