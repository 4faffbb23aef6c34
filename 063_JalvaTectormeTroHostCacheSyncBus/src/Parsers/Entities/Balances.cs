/*
 * Pairs Domains records with BalancesValues, the same shape as AccountsBalances but with a
 * different value type.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    public class Balances
    {
        public List<Domains> DomainsList { get; set; }
        public List<BalancesValues> BalancesValues { get; set; }
    }
}
