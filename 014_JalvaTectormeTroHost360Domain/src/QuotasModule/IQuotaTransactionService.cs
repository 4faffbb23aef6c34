/*
 * Cancels a debit, identified by a 64-bit quota transaction ID, for a given job and quota balance
 * unit type.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public interface IQuotaTransactionService
    {
        void CancelDebit(Int64 quotaTransactionID, DebitJob debitJob, QuotaBalanceUnitType quotaBalanceUnitType);
    }
}
