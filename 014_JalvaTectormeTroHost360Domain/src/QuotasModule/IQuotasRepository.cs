/*
 * Storage contract for quotas: bulk and single add and update, bulk and full delete, and lookups
 * by quota ID or printer ID, where the printer lookup returns a PrinterQuota rather than a Quota;
 * it also keeps a last quota ID that SetLastQuotaID writes and GetLastQuotaID reads back.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public interface IQuotasRepository
    {
        IEnumerable<Quota> RetrieveAll();
        void AddBulk(IEnumerable<Quota> quotasToAdd);
        void UpdateBulk(IEnumerable<Quota> quotasToUpdate);
        void DeleteBulk(IEnumerable<Quota> quotasToRemove);
        int GetLastQuotaID();
        void SetLastQuotaID(int lastQuotaIdValue);
        Quota Retrieve(int quotaID);
        void Add(Quota quota);
        void Update(Quota quota);
        PrinterQuota RetrieveByPrinterID(int printerID);
        void DeleteAll();
    }
}
