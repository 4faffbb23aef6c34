/*
 * Concrete type for each user entry attached to a selectable account during deserialization.
 */
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models
{

    public class SelectableAccountUserModel : IUserSelectableAccount
    {
        public int UserID { get; set; }

        public string LogonName { get; set; }

        public string UserDomainName { get; set; }
    }
}
