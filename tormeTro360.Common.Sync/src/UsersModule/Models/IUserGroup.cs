using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.UsersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IUserGroup
    {
        int ID { get; set; }
        string Name { get; set; }
        int DomainID { get; set; }
        IEnumerable<IUserGroupMember> Members { get; set; }
        bool Removed { get; set; }
    }
}
