/*
 * Hands out ILdapSyncCacheUnitOfWork instances through Create.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface ILdapSyncCacheUnitOfWorkFactory
    {
        ILdapSyncCacheUnitOfWork Create();
    }
}
