/*
 * Bundles per-account cost-account mappings from AccountsList with Account and Domain lists; the
 * alias selects the Cache.Business Domain rather than the local Domains class.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Cache.Business;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
    using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

   public class CostAccounts
   {
      public List<AccountsList> AccountsList { get; set; }
      public List<Account> CostAccountsList { get; set; }
      public List<Domain> DomainsList {get; set; }
   }
}
