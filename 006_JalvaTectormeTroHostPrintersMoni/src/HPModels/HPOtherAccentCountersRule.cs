using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Second counter rule: the lifetime pages of the first rule plus the print, copy and fax
    /// impressions of the product usage page, each split in mono and colour where the page has it.
    /// </summary>
    public class HPOtherAccentCountersRule : HPAccentCountersRule
    {
        public HPOtherAccentCountersRule(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }

        public override void LoadCountersList()
        {
            if (!LoadUsage())
                return;

            AddFromUsage(CounterType.TotalLifeTimePages, "pudyn:PrinterSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Print, "pudyn:PrintApplicationSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Copy, "pudyn:CopyApplicationSubunit", "dd:TotalImpressions", "dd:MonochromeImpressions", "dd:ColorImpressions");
            AddFromUsage(CounterType.Fax, "pudyn:FaxApplicationSubunit", "dd:TotalImpressions");
        }
    }
}
