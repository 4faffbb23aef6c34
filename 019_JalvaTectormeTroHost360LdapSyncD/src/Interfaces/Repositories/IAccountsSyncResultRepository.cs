/*
 * Saves, reads and removes an AccountsSyncResult addressed by domain name and file name together.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;


namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IAccountsSyncResultRepository
    {
        AccountsSyncResult Retrieve(string domainName, string fileName);
        void Remove(string domainName, string fileName);
        void Save(AccountsSyncResult accountsSyncResult,string domainName, string fileName);
    }
}
