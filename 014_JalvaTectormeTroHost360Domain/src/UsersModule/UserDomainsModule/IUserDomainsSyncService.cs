/*
 * Synchronizes user domains for a version the caller must supply, either standalone or within a
 * tracked run.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule
{
    public interface IUserDomainsSyncService
    {
        void SynchronizeUserDomains(ApiVersion apiVersion);
        void SynchronizeUserDomains(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
    }
}
