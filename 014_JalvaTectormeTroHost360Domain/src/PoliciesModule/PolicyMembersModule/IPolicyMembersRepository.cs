/*
 * Local store for policy members: bulk add and delete, lookup by a list of primary key DCs,
 * retrieval of all through RetriveAll, and a full clear. There is no update.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule
{
    public interface IPolicyMembersRepository
    {
        void AddBulk(List<PolicyMember> policyMembersToAdd);
        void DeleteBulk(List<PolicyMember> policyMembersToDelete);
        
        IEnumerable<PolicyMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);

        List<PolicyMember> RetriveAll();
        void DeleteAll();
    }
}
