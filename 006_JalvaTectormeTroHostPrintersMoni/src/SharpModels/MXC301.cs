/*
 * Reads this model's counters over SNMP and records eight counters on the device in order: total,
 * copier, scan originals, printer, fax, scan pull/sent, scanner and duplex. Total pages uses the
 * inherited OIDGeneral, and every other value comes from the vendor-private .1.3.6.1.4.1.2385
 * subtree. Most counters take their total directly from the device, while duplex derives it from
 * its parts. Supplies are forwarded to the base class, and capability flags are not overridden.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC301 : SharpStatistics
    {
        public MXC301(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //Total Pages
            Counter counter = new Counter(CounterType.Total);
            // Only Total is set. Mono and Color are left at the new Counter's initial values.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Copias
            counter = new Counter(CounterType.Copier);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // Total is read from .60 rather than summed, so it is whatever the device reports and
            // is not recomputed from Mono and Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //ScanOriginal
            counter = new Counter(CounterType.ScanOriginal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //print
            counter = new Counter(CounterType.Printer);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Color accumulates three readings (.63, .64 and .80) onto the new counter's starting
            // value. For example, 500 + 30 + 20 gives 550 if it starts at zero. Total is still
            // read separately from .60.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //fax
            counter = new Counter(CounterType.Fax);
            // Fax and the following scan pull/sent counter share the .9.4 branch and differ only
            // in the last arc: .61 here, .51 next.
            counter.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //ScanPullAndScanSent
            counter = new Counter(CounterType.ScanPullAndScanSent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.51", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Scanner
            counter = new Counter(CounterType.Scan);
            // The scanner counter reads the .10.4 branch, with total, mono and colour each taken
            // directly from the device.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Duplex
            counter = new Counter(CounterType.Duplex);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            // Duplex total is the sum of its parts, e.g. Mono 120 and Color 80 give 200.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Only forwards to the base implementation, so supplies behave exactly as in
        /// SharpStatistics.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
