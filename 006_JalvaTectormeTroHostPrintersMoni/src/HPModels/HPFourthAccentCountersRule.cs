/*
 * Loads the usage page through the HPAccentCountersRule base, then reads elements of its printer,
 * copy and scanner subunits into counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Fourth counter rule: simplex and duplex pages, copy impressions and scans of the product
    /// usage page.
    /// </summary>
    public class HPFourthAccentCountersRule : HPAccentCountersRule
    {
        public HPFourthAccentCountersRule(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }

        public override void LoadCountersList()
        {
            // When the usage page can't be loaded, the method returns before adding any of the
            // four counters.
            if (!LoadUsage())
                return;

            AddFromUsage(CounterType.TotalPrintedSimplex, "pudyn:PrinterSubunit", "dd:SimplexSheets");
            AddFromUsage(CounterType.TotalPrintedDuplex, "pudyn:PrinterSubunit", "dd:DuplexSheets");
            // Only the copy counter passes total, monochrome and colour element names; the other
            // three pass a single element each.
            AddFromUsage(CounterType.TotalCopyImpressions, "pudyn:CopyApplicationSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.TotalScan, "pudyn:ScannerEngineSubunit", "dd:ScanImages");
        }
    }
}
