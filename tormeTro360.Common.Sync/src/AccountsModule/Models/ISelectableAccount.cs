using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;

namespace tormeTro360.Common.Sync.Domain.AccountsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ISelectableAccount
    {
        int ID { get; set; }
        string Name { get; set; }
        string Code { get; set; }
        bool Removed { get; set; }
        SelectableType Type { get; set; }
        IEnumerable<IUserSelectableAccount> Users { get; set; }
    }
}
