/*
 * Stores the third rule's counters from the usage document that the base class loads, adding
 * nothing when LoadUsage fails. Each AddFromUsage call names a counter type, the subunit to look
 * in and the elements to read from it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Third counter rule: the lifetime front side pages plus the print, copy, fax, duplex and
    /// scan counts of the product usage page.
    /// </summary>
    public class HPThirdAccentCountersRule : HPAccentCountersRule
    {
        public HPThirdAccentCountersRule(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }

        public override void LoadCountersList()
        {
            if (!LoadUsage())
                return;

            // The printer subunit is read twice: its impressions go under ColorFront, and its
            // DuplexSheets go under Duplex. The second rule stores the same impressions as
            // TotalLifeTimePages.
            AddFromUsage(CounterType.ColorFront, "pudyn:PrinterSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Print, "pudyn:PrintApplicationSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Copy, "pudyn:CopyApplicationSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Fax, "pudyn:FaxApplicationSubunit", "dd:TotalImpressions");
            AddFromUsage(CounterType.Duplex, "pudyn:PrinterSubunit", "dd:DuplexSheets");
            AddFromUsage(CounterType.Scan, "pudyn:ScannerEngineSubunit", "dd:ScanImages");
        }
    }
}
