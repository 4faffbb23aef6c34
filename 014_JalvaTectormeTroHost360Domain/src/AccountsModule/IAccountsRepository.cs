/*
 * Local store for accounts. It offers bulk add, update and delete, a full clear, lookup by a list
 * of primary key DCs, and retrieval of selectable accounts, either all of them or one by primary
 * key DC.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.AccountsModule
{
    public interface IAccountsRepository
    {
        IEnumerable<Account> RetrieveAll();
        void AddBulk(List<Account> accountsToAdd);
        void UpdateBulk(List<Account> accountsToUpdate);
        void DeleteBulk(List<Account> accountsToDelete);
        void DeleteAll();
        IEnumerable<Account> RetrieveManyByPrimaryKeyDC(List<int> primaryKeyDCsToRetrieve);
        IEnumerable<Account> RetrieveSelectableAccounts();
        Account RetrieveSelectableByPrimaryKeyDC(int primaryKeyDCToRetrieve);
    }
}
