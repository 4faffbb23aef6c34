/*
 * Handles user domain rules over the ambient Host360Context. Add and Update go through the change
 * tracker and wait for a save, while DeleteBulk and DeleteAll send SQL straight to the database
 * and bypass tracked entities.
 */
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
using Domain = JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;

public class UserDomainRulesRepository : Domain.IUserDomainRulesRepository
{
    readonly IAmbientDbContextLocator _ambientDbContextLocator;

    Common.Host360Context DBContext
    {
        get
        {
            return _ambientDbContextLocator.Get<Common.Host360Context>();
        }
    }

    public UserDomainRulesRepository(IAmbientDbContextLocator ambientDbContextLocator)
    {
        _ambientDbContextLocator = ambientDbContextLocator;
    }

    public void Add(Domain.UserDomainRule userDomainRule)
    {
        DBContext.UserDomainRules.Add(userDomainRule);
    }

    public void Update(Domain.UserDomainRule userDomainRule)
    {
        DBContext.Entry(userDomainRule).State = System.Data.Entity.EntityState.Modified;
    }

    public void DeleteBulk(IEnumerable<Domain.UserDomainRule> userDomainRulesToRemove)
    {
        if (userDomainRulesToRemove.Any())
        {
            var sqlText = new System.Text.StringBuilder();
            sqlText.Append("DELETE FROM UserDomainRules WHERE UserDomainRuleID IN (");
            // The id list is written inline. For rules with ids 4 and 9, the command becomes
            // DELETE FROM UserDomainRules WHERE UserDomainRuleID IN (4,9). The Any guard above
            // stops an empty IN () from being sent.
            sqlText.Append(string.Join(",", userDomainRulesToRemove.Select(d => d.UserDomainRuleID)));
            sqlText.Append(")");
            DBContext.Database.ExecuteSqlCommand(sqlText.ToString());
        }
    }

    public void DeleteAll()
    {
        DBContext.Database.ExecuteSqlCommand("DELETE FROM UserDomainRules");
    }

    public IEnumerable<Domain.UserDomainRule> RetrieveAll()
    {
        return DBContext.UserDomainRules;
    }
}
}
