/*
 * Gets, saves and builds the default quota for a printer, with the default taking QuotasSettings
 * as input, and also exposes the host ID and a way to clear quota data.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Domain.QuotasModule
{
    public interface IQuotasService
    {
        PrinterQuota GetPrinterQuota(Printer printer);
        PrinterQuota GetDefaultPrinterQuota(Printer printer, QuotasSettings quotasSettings);
        void SavePrinterQuota(PrinterQuota printerQuota);
        int GetHostID();
        void ClearQuotaData();
    }
}
