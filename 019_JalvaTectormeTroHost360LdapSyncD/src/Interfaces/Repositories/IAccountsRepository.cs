/*
 * Storage contract for accounts, read all at once or by domain ID, with bulk add, update and
 * remove and removal by domain. RemoveBulk needs a batch size while the other bulk calls make it
 * optional.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories
{
    public interface IAccountsRepository : ICodeGeneratedIDEntity<int>
    {
        List<Account> RetrieveAll();
        List<Account> RetrieveAll(int domainID);
        void AddBulk(List<Account> accountsToAdd, int? batchSize = null);
        void RemoveBulk(List<Account> accountsToRemove, int batchSize);
        void UpdateBulk(List<Account> accountsToUpdate, int? batchSize = null);
        void RemoveAll(int domainID);
        
    }
}
