using System;
using System.Threading;
using System.Threading.Tasks;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Runs an asynchronous call to its end from synchronous code. The call starts on a pool
    /// thread, so it does not wait on a synchronization context the caller is blocking.
    /// </summary>
    internal static class AsyncHelper
    {
        private static readonly TaskFactory Factory = new TaskFactory(CancellationToken.None,
            TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return Factory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        public static void RunSync(Func<Task> func)
        {
            Factory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }
    }
}
