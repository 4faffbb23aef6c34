/*
 * Carries one account's domain ID, account ID and logon name, plus the IDs of every cost account
 * tied to it.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities
{
   public class AccountsList
   {
      public int  DomainID { get; set; }
      public int  AccountID { get; set; }
      public string LogonName { get; set; }
      public List<int> CostAccountIDList { get; set; }
   }
}
