/*
 * Declares one parameterless void operation, SynchronizeUsbMonitoringModels, with no result.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IUsbMonitoringCountersSyncService
    {
        void SynchronizeUsbMonitoringModels();
    }
}
