/*
 * Declares two parameterless void operations for generic printer alerts and event discard rules.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IEventSettingsSyncService
    {
        void SynchronizeGenericPrinterAlerts();
        void SynchronizeEventDiscartRules();
    }
}
