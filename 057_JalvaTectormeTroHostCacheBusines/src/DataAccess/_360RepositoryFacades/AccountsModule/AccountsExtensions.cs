/*
 * Converts _360 AccountsModule accounts into the legacy Account type used by the cache
 * repositories, either singly or for a whole sequence. Name, Code and PrimaryKeyDC are copied,
 * with PrimaryKeyDC becoming AccountID and a null Code becoming an empty string.
 */
using System.Collections.Generic;
using _360Account = JalvaTec.tormeTro.Host._360.Domain.AccountsModule.Account;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.AccountsModule
{
    public static class AccountsExtensions
    {
        public static Account AsLegacyAccount(this _360Account account)
        {
            return new Account()
            {
                Name = account.Name,
                Code = account.Code ?? string.Empty,
                AccountID = account.PrimaryKeyDC,
            };
        }

        public static List<Account> AsLegacyAccounts(this IEnumerable<_360Account> accounts)
        {
            var legacyAccounts = new List<Account>();
            // Input order is kept, and an empty sequence yields an empty list.
            foreach (var account in accounts)
            {
                legacyAccounts.Add(account.AsLegacyAccount());
            }

            return legacyAccounts;
        }
    }
}
