/*
 * Declares two parameterless void operations for synchronizing SNMP and HTTP credentials.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface ICredentialsSyncService
    {
        void SynchronizeSnmpCredentials();
        void SynchronizeHttpCredentials();
    }
}
