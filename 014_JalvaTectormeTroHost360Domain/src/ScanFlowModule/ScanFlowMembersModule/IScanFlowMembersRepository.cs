/*
 * Repository contract for scan flow members. It supports bulk add and delete, lookup by a list of
 * PrimaryKeyDC values, by user ID or by user group IDs, and full read or wipe. Only RetrieveAll
 * returns a List rather than an IEnumerable.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule
{
    public interface IScanFlowMembersRepository
    {
        void AddBulk(List<ScanFlowMember> scanFlowMembersToAdd);
        void DeleteBulk(List<ScanFlowMember> scanFlowMembersToDelete);
        IEnumerable<ScanFlowMember> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);
        List<ScanFlowMember> RetrieveAll();
        void DeleteAll();
        IEnumerable<ScanFlowMember> RetrieveManyByUserID(int userID);
        IEnumerable<ScanFlowMember> RetrieveManyByUserGroupIDs(List<int> userGroupIDList);
    }
}
