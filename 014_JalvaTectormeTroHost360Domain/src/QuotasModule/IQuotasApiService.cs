using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    /// <summary>
    /// Server contract for quotas: host lookup, paged quota download, debit upload and cancel, and
    /// printer registration.
    /// </summary>
    public interface IQuotasApiService
    {
        /// <summary>Gets the host ID matching the host accounting identity strong name.</summary>
        /// <param name="strongName">The host accounting identity strong name.</param>
        /// <returns>The host ID matching the provided host accounting identity strong name.</returns>
        int GetHostID(string strongName);

        /// <summary>Gets the correspondent total page quotas of the host.</summary>
        /// <param name="hostID">The host ID.</param>
        /// <param name="pageSize">The desired page size.</param>
        /// <returns>List of Quota, the correspondent total page quotas of the host.</returns>
        List<Quota> GetTotalPageQuotas(int hostID, int pageSize = 500);

        /// <summary>Gets the correspondent color quotas of the host.</summary>
        /// <param name="hostID">The host ID.</param>
        /// <param name="pageSize">The desired page size.</param>
        /// <returns>List of Quota, the correspondent color quotas of the host.</returns>
        List<Quota> GetColorQuotas(int hostID, int pageSize = 500);

        /// <summary>Gets the correspondent currency quotas of the host.</summary>
        /// <param name="hostID">The host ID.</param>
        /// <param name="pageSize">The desired page size.</param>
        /// <returns>List of Quota, the correspondent currency quotas of the host.</returns>
        List<Quota> GetCurrencyQuotas(int hostID, int pageSize = 500);

        /// <summary>
        /// Unlike IQuotaTransactionService.CancelDebit, this returns a Quota, which the caller can
        /// use to refresh its local balance.
        /// </summary>
        Quota CancelDebit(Int64 quotaTransactionID, DebitJob debitJob, QuotaBalanceUnitType quotaBalanceUnitType);
        /// <summary>
        /// Sends a batch of debits for one host, all in the same unit type.
        /// </summary>
        void SendDebits(int hostID, List<Debit> debits, QuotaBalanceUnitType quotaBalanceUnitType);
        /// <summary>
        /// Returns a list of printers, so the caller gets back the server's view of the printers it
        /// sent.
        /// </summary>
        List<Printer> SendUnsynchronizedPrinters(List<Printer> unsynchronizedPrinters);
    }
}
