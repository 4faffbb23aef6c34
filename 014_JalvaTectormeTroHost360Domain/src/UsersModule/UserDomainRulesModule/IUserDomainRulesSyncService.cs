/*
 * Synchronizes user domain rules for a required API version, either standalone or within a tracked
 * run. Unlike the API service, this interface gives the version no default.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.VersionsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule
{
    public interface IUserDomainRulesSyncService
    {
        void SynchronizeUserDomainRules(_360SyncExecutionInfo syncInfo, ApiVersion apiVersion);
        void SynchronizeUserDomainRules(ApiVersion apiVersion);
    }
}
