/*
 * Reads this model's counters only over SNMP. The general page total uses the inherited
 * OIDGeneral, and a two-sided count is summed from two model-specific OIDs. Supplies and
 * capability flags come from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungSCX5635 : SamsungStatistics
    {
        public SamsungSCX5635(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //############ Page Count

            Counter c = new Counter(CounterType.TotalPrinterImpressions);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TwoSides);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.7", this._printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.15", this._printerDevice);
            // Both duplex readings are added into Mono, and Total copies that sum.
            c.Total = c.Mono;
            Statistic.AddCounter(this._printerDevice, c);
        }

    }
}
