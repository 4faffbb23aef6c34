/*
 * Local store of user groups with bulk add, update and delete. Groups can be looked up by a list
 * of PrimaryKeyDC values, by domain PrimaryKeyDC, by user PrimaryKeyDC, or by user ID. The two
 * user lookups take different keys, so each must be passed the key its method name states.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule
{
    public interface IUserGroupsRepository
    {
        IEnumerable<UserGroup> RetrieveAll();
        IEnumerable<UserGroup> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);

        IEnumerable<UserGroup> RetrieveManyByDomainPrimaryKeyDC(int primaryKeyDC);
        IEnumerable<UserGroup> RetrieveManyByUserPrimaryKeyDC(int userPrimaryKeyDC);

        IEnumerable<UserGroup> RetrieveManyByUserID(int userID);

        void DeleteBulk(List<UserGroup> userGroupsToDelete);
        void UpdateBulk(List<UserGroup> userGroupsToUpdate);
        void AddBulk(List<UserGroup> userGroupsToAdd);
        void DeleteAll();
    }
}
