/*
 * Declares the entry point that syncs one LDAP domain under a cancellation token and execution
 * info, plus a check that decides whether a new sync should begin.
 */
using System.Threading;
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    public interface ILdapSynchronizationManager
    {
        void SyncLdapDomain(DomainConnectionSettings domainConnectionSettings, 
            CancellationToken cancellationToken, SyncExecutionInfo syncExecutionInfo);

        bool ShouldStartNewSync(DomainConnectionSettings domainConnectionSettings);
    }
}
