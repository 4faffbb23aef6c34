/*
 * Local store of user domains. Domains are found by name or PrimaryKeyDC, and the store supports
 * single add and update, delete of a given set, and full wipe.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule
{
    public interface IUserDomainsRepository
    {
        IEnumerable<UserDomain> RetrieveAll();
        void Add(UserDomain userDomain);
        void DeleteBulk(IEnumerable<UserDomain> userDomains);
        void Update(UserDomain userDomain);
        UserDomain RetrieveByName(string domainName);
        UserDomain RetrieveByPrimaryKeyDC(int primaryKeyDC);
        void DeleteAll();
    }
}
