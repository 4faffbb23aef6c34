/*
 * Storage contract for memberships: read all or by domain ID, and add or remove in bulk. Removal
 * needs a batch size; adding takes an optional one.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IGroupUserMembershipRepository
    {
        List<GroupUserMembership> RetrieveAll();
        List<GroupUserMembership> RetrieveAll(int domainID);
        void AddBulk(List<GroupUserMembership> groupUserMembershipsToAdd, int? batchSize = null);
        void RemoveBulk(List<GroupUserMembership> groupUserMembershipsToRemove, int batchSize);
    }
}
