/*
 * Turns user groups into legacy UserDomainGroup records, one per group, keeping the input order.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserGroupsModule
{
    public static class UserDomainGroupsExtensions
    {
        public static List<UserDomainGroup> AsLegacyUserDomainGroups(this IEnumerable<UserGroup> userGroupsToParse)
        {

            var userDomainGroups = new List<UserDomainGroup>();

            foreach (var userGroup in userGroupsToParse)
            {
                userDomainGroups.Add(userGroup.AsLegacyUserDomainGroup());
            }

            return userDomainGroups;
        }

        /// <summary>
        /// Each record pairs the group's primary key with only its first member, mapped through
        /// UsersExtensions.AsLegacyUser; a group with no members makes First throw
        /// InvalidOperationException.
        /// </summary>
        public static UserDomainGroup AsLegacyUserDomainGroup(this UserGroup userGroup) => new()
        {
            User = UserModule.UsersExtensions.AsLegacyUser(userGroup.Members.First()),
            UserDomainGroupID = userGroup.PrimaryKeyDC
        };

    }
}
