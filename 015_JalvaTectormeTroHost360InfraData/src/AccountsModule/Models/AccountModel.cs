/*
 * Holds one account record as deserialized from the accounts endpoint, exposing it through
 * IAccount with an ID, name, code and removal flag.
 */
using tormeTro360.Common.Sync.Domain.AccountsModule.Models;
using tormeTro360.Common.Sync.Domain.UsersModule.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.Models
{
    public class AccountModel : IAccount
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Removed { get; set; }

    }
}
