/*
 * Reads total, mono and fax-send counts for a WorkCentre model from Xerox private SNMP counters
 * under sub-unit 101, and derives colour as total minus mono. Supplies load unchanged from the
 * base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre24 : XeroxStatistics
    {

        public XeroxWorkCentre24(PrinterDevice pd)
        {
            _printerDevice = pd;

        }

        public override void LoadCountersList()
        {
            Counter c = new Counter();

            c = new Counter(CounterType.TotalSides);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.101.20.4", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.101.20.1", _printerDevice);
            // For example, total 10000 and mono 9000 give colour 1000. The difference is stored
            // without clamping.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);
            

            c = new Counter(CounterType.FaxSend);
            c.Total =  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.101.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
           
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
