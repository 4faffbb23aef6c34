/*
 * Describes queueable work carrying a priority, queue time, its Task and a cancellation source,
 * started by Run and stopped by Cancel.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace tormeTro.Host.Application.SyncManager.Interfaces.Common
{
    public interface IQueableTask
    {
        CancellationTokenSource CancellationToken { get; }
        DateTime QueuedDate { get; set; }
        int Priority { get; set; }
        Task Task { get; set; }

        void Run();
        void Cancel();
    }
}
