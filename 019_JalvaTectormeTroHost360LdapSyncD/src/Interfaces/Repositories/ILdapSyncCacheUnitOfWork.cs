/*
 * Exposes seven repositories next to one Commit method, and Dispose through IDisposable. Instances
 * come from ILdapSyncCacheUnitOfWorkFactory.Create.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface ILdapSyncCacheUnitOfWork : IDisposable
    {
        IAccountsRepository Accounts { get; }
        IGroupsRepository Groups { get; }
        IUsersRepository Users { get; }
        IGroupUserMembershipRepository GroupUserMemberships { get; }
        IDomainsRepository Domains { get; }
        IParametersRepository Parameters { get; }
        ISyncFileBatchesRepository SyncFileBatches { get; }
        void Commit();
    }
}
