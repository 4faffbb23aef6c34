/*
 * Holds one selectable account from the accounts-selectables endpoint, including its type and the
 * users linked to it.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.AccountsModule.Models;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models
{
    public class SelectableAccountModel : ISelectableAccount
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Removed { get; set; }

        public SelectableType Type { get; set; }

        /// <summary>
        /// Declared as an interface sequence, so it is filled through the
        /// SelectableAccountUserModel converter that GetSelectableAccounts supplies.
        /// </summary>
        public IEnumerable<IUserSelectableAccount> Users { get; set; }

    }
}
