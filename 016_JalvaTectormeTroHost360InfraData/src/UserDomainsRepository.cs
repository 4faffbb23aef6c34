/*
 * Manages user domains through the ambient Host360Context. Lookups by name or by PrimaryKeyDC
 * return the first match, or null when there is none. Add and Update are tracked until the context
 * is saved, while DeleteBulk and DeleteAll run immediately. DeleteBulk also removes the UserGroups
 * rows whose DomainID matches a removed domain.
 */
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
using Domain = JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

public class UserDomainsRepository : Domain.IUserDomainsRepository
{
    readonly IAmbientDbContextLocator _ambientDbContextLocator;

    Common.Host360Context DBContext
    {
        get
        {
            return _ambientDbContextLocator.Get<Common.Host360Context>();
        }
    }

    public UserDomainsRepository(IAmbientDbContextLocator ambientDbContextLocator)
    {
        _ambientDbContextLocator = ambientDbContextLocator;
    }

    public IEnumerable<Domain.UserDomain> RetrieveAll()
    {
        return DBContext.UserDomains;
    }

    public void Add(Domain.UserDomain userDomain)
    {
        DBContext.UserDomains.Add(userDomain);
    }

    public void DeleteBulk(IEnumerable<Domain.UserDomain> userDomainsToRemove)
    {
        if (userDomainsToRemove.Any())
        {
            var sqlText = new System.Text.StringBuilder();
            var deleteUserGroupsSqlText = new System.Text.StringBuilder();
            sqlText.Append("DELETE FROM UserDomains WHERE UserDomainID IN (");
            // Both commands share one id list. For domains 3 and 7, they become DELETE FROM
            // UserGroups WHERE DomainID IN (3,7) and DELETE FROM UserDomains WHERE UserDomainID IN
            // (3,7).
            deleteUserGroupsSqlText.Append("DELETE FROM UserGroups WHERE DomainID IN (");
            sqlText.Append(string.Join(",", userDomainsToRemove.Select(d => d.UserDomainID)));
            deleteUserGroupsSqlText.Append(string.Join(",", userDomainsToRemove.Select(d => d.UserDomainID)));
            sqlText.Append(")");
            deleteUserGroupsSqlText.Append(")");
            // UserGroups rows are deleted first, so no group row is left holding a DomainID whose
            // domain was just removed.
            DBContext.Database.ExecuteSqlCommand(deleteUserGroupsSqlText.ToString());
            DBContext.Database.ExecuteSqlCommand(sqlText.ToString());
        }
    }

    public void Update(Domain.UserDomain userDomain)
    {
        DBContext.Entry(userDomain).State = System.Data.Entity.EntityState.Modified;
    }

    public Domain.UserDomain RetrieveByName(string domainName)
    {
        // Case is ignored, so looking up corp matches a stored Corp. If several rows match, only
        // the first is returned.
        return DBContext.UserDomains.Where(d => d.Name.Equals(domainName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
    }

    public Domain.UserDomain RetrieveByPrimaryKeyDC(int primaryKeyDC)
    {
        return DBContext.UserDomains.Where(d => d.PrimaryKeyDC == primaryKeyDC).FirstOrDefault();
    }

    public void DeleteAll()
    {
        DBContext.Database.ExecuteSqlCommand("DELETE FROM UserDomains");
    }
}
}
