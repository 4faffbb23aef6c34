/*
 * Reads this model's counters over SNMP and records seven counters on the device in order: total,
 * copier, scan originals, printer, fax, scan pull/sent and scan. All values come from the
 * vendor-private .1.3.6.1.4.1.2385 subtree. Total and printer form Color from three readings (.63,
 * .64, .80) and then add Mono. Scan combines two branches and derives Color by subtraction.
 * Supplies are forwarded unchanged to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC401 : SharpStatistics
    {
        public MXC401(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //Total Pages
            Counter counter = new Counter(CounterType.Total);
            // Example, assuming Color starts at zero: Mono 9000 and colour readings 3000, 200 and
            // 100 give Color 3300 and Total 12300.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.61", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.63", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.64", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.80", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            
            //Copias
            counter = new Counter(CounterType.Copier);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // The copier total is the sum of only its .61 and .63 readings, with no extra colour
            // arcs.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //ScanOriginal
            counter = new Counter(CounterType.ScanOriginal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Print
            counter = new Counter(CounterType.Printer);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Same three-part colour sum as the total counter, read from the .4.4 branch instead
            // of .5.4.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Fax
            counter = new Counter(CounterType.Fax);
            // Fax and the scan pull/sent counter both read the .10.4 branch: .61 for fax, .51 for
            // pull/sent. Only Total is set on each.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //ScanPullAndScanSent
            counter = new Counter(CounterType.ScanPullAndScanSent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.Scan);
            // Scan merges two branches, .6.4 and .11.4. Total and Mono are each summed over both,
            // and Color is the difference: totals 1200 + 300 = 1500 and mono 1000 + 200 = 1200
            // give Color 300. If Mono exceeds Total the result is negative, since nothing here
            // clamps it.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.50", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.11.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.51", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.11.4.51", _printerDevice);
            counter.Color = counter.Total - counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Only forwards to SharpStatistics, so supply loading is the base behaviour.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
