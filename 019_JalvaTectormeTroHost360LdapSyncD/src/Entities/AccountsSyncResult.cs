/*
 * Holds the outcome of an account sync: the last issued ID plus the added, updated, removed and
 * current accounts. The constructor creates every list empty, so callers can add to them without
 * null checks.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class AccountsSyncResult
    {
        public int AccountsLastID { get; set; }
        public List<Account> AddedAccounts { get; set; }
        public List<Account> UpdatedAccounts { get; set; }
        public List<Account> RemovedAccounts { get; set; }
        public List<Account> CurrentAccounts { get; set; }

        public AccountsSyncResult()
        {
            AddedAccounts = new List<Account>();
            UpdatedAccounts = new List<Account>();
            RemovedAccounts = new List<Account>();
            CurrentAccounts = new List<Account>();
        }
    }
}
