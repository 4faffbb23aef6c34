/*
 * Storage contract for groups, read all or by domain ID, with bulk add and remove and removal by
 * domain; it has no update, and last-ID access is inherited.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IGroupsRepository : ICodeGeneratedIDEntity<int>
    {
        List<Group> RetrieveAll();
        List<Group> RetrieveAll(int domainID);
        void AddBulk(List<Group> groupsToAdd, int? batchSize = null);
        void RemoveBulk(List<Group> groupsToRemove, int batchSize);
        void RemoveAll(int domainID);
    }
}
