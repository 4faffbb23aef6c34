/*
 * Reads this model's page counters over SNMP and records five counters on the device in a fixed
 * order: total, copier, printer, duplex and scan. Total pages comes from the inherited OIDGeneral,
 * and the rest from the vendor-private .1.3.6.1.4.1.2385 subtree. In this file the last arc .60 or
 * .50 feeds Total, .61 or .51 feeds Mono, and .63 or .53 feeds Color. Each Counter is built,
 * filled and passed to Statistic.AddCounter before the next one starts.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC250 : SharpStatistics
    {
        public MXC250(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //Total Pages
            Counter counter = new Counter(CounterType.Total);
            // Only Total is set on this counter. Mono and Color keep whatever the new Counter
            // starts with.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Copias
            counter = new Counter(CounterType.Copier);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Prints
            counter = new Counter(CounterType.Printer);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Duplex
            counter = new Counter(CounterType.Duplex);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.5.63", _printerDevice);
            // No duplex total is read, so Total is the sum of its parts, e.g. Mono 400 and Color
            // 150 give 550.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.Scan);
            // Scan reads its own total from .50 instead of summing, so Total is not forced to
            // equal Mono + Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
