/*
 * Declares four parameterless void operations for printer monitoring configuration, manufacturer
 * filter and monitoring configuration, and monitored-printer synchronization with MPS.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IPrintersSyncService
    {
        void SynchronizePrinterMonitoringConfiguration();
        void SynchronizeManufacturerFilterConfiguration();
        void SynchronizeManufacturerMonitoringConfiguration();
        void SynchronizeMonitoredPrintersWithMPS();
    }
}
