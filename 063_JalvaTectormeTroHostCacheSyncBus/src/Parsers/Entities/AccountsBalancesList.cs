/*
 * Groups balance values with Domain and User lists; the alias binds Domain to the Cache.Business
 * type, which is separate from the Domains class in this namespace.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

    public class AccountsBalancesList
    {
        public List<SyncBalancesValues> BalancesValueses { get; set; }
        public List<Domain> Domains { get; set; }
        public List<User> Users { get; set; }
    }
}
