/*
 * Declares a queueable sync task carrying its execution record and settable domain connection
 * settings.
 */
using tormeTro.Host.Application.SyncManager.Interfaces.Common;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace tormeTro.Host.Application.SyncManager.Interfaces
{
    public interface ISyncTask : IQueableTask
    {
        SyncExecutionInfo ExecutionInfo { get; }
        DomainConnectionSettings DomainConnectionSettings { get; set; }
    }
}
