using System;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule
{
    /// <summary>
    /// Charges jobs against printer quotas and builds the transaction IDs the server knows the
    /// debits by: the host ID followed by the ten-digit local debit ID.
    /// </summary>
    public class DebitService : IDebitService
    {
        private const Int64 HOST_ID_FACTOR = 10000000000;

        /// <summary>
        /// Lowers the quota's balance and returns a debit that is not stored yet; an unlimited
        /// quota is charged as forced, so it is never refused.
        /// </summary>
        public DebitResult DebitJob(string userLogon, string domainName, DebitJob debitJob, PrinterQuota printerQuota, QuotasSettings quotasSettings, bool forceDebit)
        {
            var status = printerQuota.Balance.Debit(debitJob, quotasSettings, forceDebit || printerQuota.Unlimited);

            var debit = new Debit
            {
                Printer = printerQuota.Printer,
                ColorPages = debitJob.ColorPages,
                MonoPages = debitJob.MonoPages,
                TotalPages = debitJob.TotalPages,
                CurrencyValue = debitJob.CurrencyValue,
                DebitDate = DateTime.Now,
                UserLogon = userLogon,
                DomainName = domainName
            };

            return new DebitResult
            {
                Debit = debit,
                Quota = printerQuota,
                Status = status
            };
        }

        public Int64 GetDebitTransactionID(Debit debit, int hostID)
        {
            return hostID * HOST_ID_FACTOR + debit.DebitID;
        }

        public Int64 GetDebitID(Int64 debitTransactionID)
        {
            return debitTransactionID % HOST_ID_FACTOR;
        }
    }
}
