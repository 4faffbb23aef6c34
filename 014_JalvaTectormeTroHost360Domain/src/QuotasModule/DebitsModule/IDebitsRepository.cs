/*
 * Storage contract for debits: Add returns an Int64 and Retrieve looks a debit up by Int64 ID;
 * deletes go singly, in bulk or all at once.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    public interface IDebitsRepository
    {
        Int64 Add(Debit debit);
        void Delete(Debit debit);
        Debit Retrieve(Int64 debitID);
        IEnumerable<Debit> RetrieveAll();
        void DeleteBulk(IEnumerable<Debit> debitsToRemove);
        void DeleteAll();
    }
}
