/*
 * Declares host-key retrieval, validation and removal, a cloud MPS version check, and a host
 * information update.
 */
namespace JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces
{
    public interface IValidationSyncService
    {
        bool ValidateHostCloudMpsVersion();
        void UpdateHostInfo();
        bool ValidateHostKey(string hostKey, string enterpriseKey);
        string GetHostKey();
        bool RemoveHostKey();
    }
}
