/*
 * Declares two parameterless void operations: SynchronizeBroadcastAddresses and
 * SynchronizetUnicastAddressRange.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IAutomaticSearchSyncService
    {
        void SynchronizeBroadcastAddresses();
        void SynchronizetUnicastAddressRange();
    }
}
