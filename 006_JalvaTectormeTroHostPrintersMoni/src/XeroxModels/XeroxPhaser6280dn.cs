/*
 * Builds this model's counters directly from SNMP reads, without the base counter logic. It
 * produces a General total from the OIDGeneral member and a BlackAndWhite counter whose Total is
 * the sum of separate mono and colour reads. Supplies come from the base class.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser6280dn : XeroxStatistics
    {
        public XeroxPhaser6280dn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter oCounter = new Counter(CounterType.General);
            oCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            
            Statistic.AddCounter(this._printerDevice, oCounter);

            oCounter = new Counter(CounterType.BlackAndWhite);
            oCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", this._printerDevice);
            oCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", this._printerDevice);
            // For example, Mono 1200 and Color 300 give Total 1500.
            oCounter.Total = oCounter.Mono + oCounter.Color;

            Statistic.AddCounter(this._printerDevice, oCounter);
        }
    }
}
