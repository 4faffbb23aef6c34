/*
 * Local store of accounts that users may select. It supports bulk add and delete, reading accounts
 * selectable by everyone, reading one user's accounts by PrimaryKeyDC, and full wipe.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule
{
    public interface IUserSelectableAccountsRepository
    {
        void AddBulk(List<Account> accountsToUpdate);
        void DeleteBulk(List<Account> accountsToUpdate);
        IEnumerable<Account> RetrieveAccountsSelectableByEveryone();
        IEnumerable<Account> RetrieveUserSelectableAccounts(int userPrimaryKeyDC);
        void DeleteAll();
    }
}
