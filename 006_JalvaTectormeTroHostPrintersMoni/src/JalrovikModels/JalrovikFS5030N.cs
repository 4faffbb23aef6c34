/*
 * Reads two counters over SNMP: the overall total from OIDGeneral, and a black-and-white counter
 * whose Total is the sum of a black read and a colour read. Supplies come from the base class
 * unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikFS5030N : JalrovikStatistics
    {
        public JalrovikFS5030N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Accounting
            c = new Counter(CounterType.TotalPagesBlackAndWhite);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);// Black
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);// Color
            // Total is derived, not read from the device. For example, Mono 800 and Color 200 give
            // 1000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // This only calls the base method, so supplies behave as if the method were not
            // overridden.
            base.LoadSuppliesList();
        }
    }
}
