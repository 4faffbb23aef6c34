/*
 * Declares two void synchronization operations and a boolean query, IsMigrationToCloudEnabled,
 * taking no arguments.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IParametersSyncService
    {
        void SynchronizeParameters();
        void SynchronizeHostMonitoringConfigurationMode();
        bool IsMigrationToCloudEnabled();
    }
}
