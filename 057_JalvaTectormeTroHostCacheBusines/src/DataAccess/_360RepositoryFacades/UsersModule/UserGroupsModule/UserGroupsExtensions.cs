/*
 * Maps user groups to legacy DomainGroup records, either singly or as a list in input order.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserGroupsModule
{
    public static class UserGroupsExtensions
    {
        /// <summary>
        /// The nested Domain is built by AsLegacyDomain, so it also carries LocalDomainID; the
        /// group must have its Domain set, because that mapping reads the domain's fields.
        /// </summary>
        public static DomainGroup AsLegacyGroup(this UserGroup userGroupToParse) => new()
        {
            Name = userGroupToParse.Name,
            DomainGroupID = userGroupToParse.PrimaryKeyDC,
            Domain = UserDomainsExtensions.AsLegacyDomain(userGroupToParse.Domain)
        };

        public static List<DomainGroup> AsLegacyGroups(this IEnumerable<UserGroup> userGroupsToParse)
        {

            var domainGroups = new List<DomainGroup>();

            foreach (var userGroup in userGroupsToParse)
            {
                domainGroups.Add(userGroup.AsLegacyGroup());
            }

            return domainGroups;
        }
    }
}
