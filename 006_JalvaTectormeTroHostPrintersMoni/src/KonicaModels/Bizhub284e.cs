/*
 * Fills the counter list of a Bizhub284e with fixed SNMP reads, one Counter per value, each passed
 * to Statistic.AddCounter. Supplies and device capabilities come from KonicaStatistics unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class Bizhub284e : KonicaStatistics
    {
        public Bizhub284e(Host.Business.PrinterDevice printerDevice)
        {

            _printerDevice = printerDevice;
        }
        public override void LoadCountersList()
        {

            // The general total sets only Total. Every later counter puts the same read into both
            // Mono and Total through a chained assignment.
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Prints and copies read the same table row, ending in .2 and .1 respectively.
            c = new Counter(CounterType.ImpPB);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyFaxSended);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // ScanPages and ScanPageRelative read the neighbouring columns .5.1 and .6.1 of one
            // table.
            c = new Counter(CounterType.ScanPages);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ColorPgCount);
            // This line is written as Total = Mono, the reverse of the other lines, but the result
            // is the same: both fields hold the one value read.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.BlackPgCount);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanPageRelative);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // One-sided and two-sided prints read entries .1 and .3 of the same row.
            c = new Counter(CounterType.Print1SideBW);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Print2SideBW);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
