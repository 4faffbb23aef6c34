/*
 * Group record returned by GetUserGroups. Members is typed as IUserGroupMember, so that call
 * supplies a converter to UserGroupMemberModel, and Removed travels as a field on the changed
 * record.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule.Models
{
    public class UserGroupModel : IUserGroup
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int DomainID { get; set; }
        public IEnumerable<IUserGroupMember> Members { get; set; }
        public bool Removed { get; set; }
    }
}
