/*
 * Member record behind IUserGroupMember; GetUserGroups registers it as the concrete type for the
 * members listed in each group.
 */
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models
{
    public class UserGroupMemberModel : IUserGroupMember
    {
        public int ID { get; set; }
        public string LogonName { get; set; }
        public string DomainName { get; set; }
    }
}
