/*
 * Holds a list of Domains records, the string-keyed domain type declared with Credentials,
 * together with a list of SyncBalancesValues.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class AccountsBalances
    {
        public List<Domains> DomainsList { get; set; }
        public List<SyncBalancesValues> BalancesValues { get; set; }
    }
}
