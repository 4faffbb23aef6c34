/*
 * Debits a job against a printer quota under the given settings, optionally forced, and resolves
 * 64-bit transaction and debit IDs from a debit or a transaction.
 */
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    public interface IDebitService
    {
        DebitResult DebitJob(string userLogon, string domainName, DebitJob debitJob, PrinterQuota printerQuota, QuotasSettings quotasSettings, bool forceDebit);
        Int64 GetDebitTransactionID(Debit debit, int hostID);
        Int64 GetDebitID(Int64 debitTransactionID);
    }
}
