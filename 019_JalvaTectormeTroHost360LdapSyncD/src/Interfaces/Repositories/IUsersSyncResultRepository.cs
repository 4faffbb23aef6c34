/*
 * Saves, reads and removes a UsersSyncResult addressed by domain name and file name together.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IUsersSyncResultRepository
    {
        UsersSyncResult Retrieve(string domainName, string fileName);
        void Save(UsersSyncResult usersSyncResult, string domainName, string fileName);
        void Remove(string domainName, string fileName);
    }
}
