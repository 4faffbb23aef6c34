/*
 * Saves, reads and removes a GroupsSyncResult addressed by domain name and file name together.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IGroupsSyncResultRepository
    {
        GroupsSyncResult Retrieve(string domainName, string fileName);
        void Save(GroupsSyncResult groupsSyncResult, string domainName, string fileName);
        void Remove(string domainName, string fileName);
    }
}
