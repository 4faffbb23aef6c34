/*
 * Synchronizes quotas and sends debits per quota balance unit type, and uploads printers not yet
 * registered.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public interface IQuotasSyncService
    {
        void SynchronizeQuotas(QuotaBalanceUnitType quotaBalanceUnitType);
        void SendDebits(QuotaBalanceUnitType quotaBalanceUnitType);
        void UploadUnregisteredPrinters();
    }
}
