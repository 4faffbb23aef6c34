/*
 * Local store of user domain rules: full read, single add and update, delete of a given set, and
 * full wipe.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule
{
    public interface IUserDomainRulesRepository
    {
        IEnumerable<UserDomainRule> RetrieveAll();
        void Add(UserDomainRule userDomainRule);
        void Update(UserDomainRule userDomainRule);
        void DeleteBulk(IEnumerable<UserDomainRule> userDomainRulesToRemove);
        void DeleteAll();
    }
}
