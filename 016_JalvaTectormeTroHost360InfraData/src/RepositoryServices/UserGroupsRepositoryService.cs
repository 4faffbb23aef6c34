/*
 * Pairs each member of each group to insert with the stored group that has the same PrimaryKeyDC,
 * giving one membership per member. Find returns null when no stored group matches, which leaves
 * Group null.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.RepositoryServices {
    public class UserGroupsRepositoryService {
        public static List<UserGroupMembership> GetUserGroupMembershipsToInsert(List<UserGroup> userGroupsToInsert, List<UserGroup> userGroupsOnDatabase) {
            return userGroupsToInsert.SelectMany(userGroup => userGroup.Members, (userGroup, member) => new UserGroupMembership {
                Group = userGroupsOnDatabase.Find(g => g.PrimaryKeyDC == userGroup.PrimaryKeyDC),
                User = member
            })
            .ToList();
        }
    }
}
