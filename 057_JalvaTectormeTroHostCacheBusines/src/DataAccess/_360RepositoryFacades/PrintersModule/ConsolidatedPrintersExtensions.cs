/*
 * Converts a consolidated printer from the domain model into the cache layer's printer
 * consolidation record, which pairs the consolidated printer's key with its main printer's key.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule
{
    public static class ConsolidatedPrintersExtensions
    {
        /// <summary>
        /// Both IDs come from PrimaryKeyDC, so the record links the two printers by their domain
        /// keys. MainPrinter must be set, or reading its key throws.
        /// </summary>
        public static PrinterDeviceConsolidation AsLegacyPrinterDeviceConsolidation(this ConsolidatedPrinter consolidatedPrinter)
        {
            return new PrinterDeviceConsolidation()
            {
                PrinterDeviceMainID = consolidatedPrinter.MainPrinter.PrimaryKeyDC,
                PrinterDeviceConsolidatedID = consolidatedPrinter.PrimaryKeyDC
            };
        }
    }
}
