/*
 * Storage contract for users, read all or by domain ID, with bulk add, update and remove and
 * removal by domain. RemoveBulk needs a batch size, and last-ID access is inherited.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IUsersRepository : ICodeGeneratedIDEntity<int>
    {
        List<User> RetrieveAll();
        List<User> RetrieveAll(int domainID);
        void AddBulk(List<User> usersToAdd, int? batchSize = null);
        void RemoveBulk(List<User> usersToRemove, int batchSize);
        void UpdateBulk(List<User> usersToUpdate, int? batchSize = null);
        void RemoveAll(int domainID);
    }
}
