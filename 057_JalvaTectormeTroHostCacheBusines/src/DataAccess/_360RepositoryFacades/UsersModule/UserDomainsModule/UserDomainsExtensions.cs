/*
 * Maps user domains to legacy Domain records, one at a time or as a list that keeps the input
 * order.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserDomainsModule;

public static class UserDomainsExtensions
{
    /// <summary>
    /// LocalDomainID takes the domain's UserDomainID, DomainID takes its primary key, and IsLocal
    /// comes from IsSystemDomain.
    /// </summary>
    public static Domain AsLegacyDomain(this UserDomain domainToParse) => new()
    {
        Name = domainToParse.Name,
        IsLocal = domainToParse.IsSystemDomain,
        DomainID = domainToParse.PrimaryKeyDC,
        LocalDomainID = domainToParse.UserDomainID,
    };

    public static List<Domain> AsLegacyDomains(this IEnumerable<UserDomain> userDomainsToParse)
    {

        var domains = new List<Domain>();

        foreach (var userDomain in userDomainsToParse)
        {
            domains.Add(userDomain.AsLegacyDomain());
        }

        return domains;
    }
}
