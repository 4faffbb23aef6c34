/*
 * Builds six usage counters by reading separate mono and colour OIDs over SNMP and summing them
 * into Total. Each block creates a new Counter, fills Mono and Color, computes Total as their sum
 * and registers it with Statistic.AddCounter for the stored device. The overall page counter is an
 * exception: its parts are summed and then cleared, so only its Total is registered. Copy-out is
 * the one counter read from a single OID.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class MX2010U : SharpStatistics
    {
        public MX2010U(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            var c = new Counters.Counter(Counters.CounterType.CounterPages);
            // Mono takes one reading, and then three more readings are added onto Color in turn.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.61", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.63", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.64", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.80", _printerDevice);
            // For example, Mono 100 with Color built up to 28 from three readings gives Total 128.
            c.Total = c.Mono + c.Color;
            // Both parts are zeroed after summing, so the CounterPages entry carries only Total,
            // while the counters below keep their split.
            c.Mono = 0;
            c.Color = 0;

            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyIn);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // Copy-in sums one mono and one colour reading, e.g. 40 + 15 gives Total 55.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.CounterCopyOut);
            // Copy-out is taken as a single Total with no mono or colour split.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.DocumentsPrinted);
            // Documents printed use the same four-reading pattern as the page counter but keep
            // Mono and Color after summing.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.PrinterScanned);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.50", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.51", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.9.4.53", _printerDevice);
            // The registered Total is the sum of the .51 and .53 readings assigned just above.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counters.Counter(Counters.CounterType.ScanCopy);
            // ScanCopy sums one mono and one colour reading in the same way.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // Supplies are loaded by SharpStatistics with nothing added.
            base.LoadSuppliesList();
        }
    }
}
