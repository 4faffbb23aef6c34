/*
 * Reads this model's counters over SNMP and records six counters on the device in order: total,
 * copier, printer, scan originals, duplex and scan. Every value comes from the vendor-private
 * .1.3.6.1.4.1.2385 subtree. Unlike the models that use OIDGeneral, total pages here is built from
 * mono and colour readings. Total, copier, printer and duplex compute Total as Mono + Color, while
 * scan reads its own total.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC382SC : SharpStatistics
    {
        public MXC382SC(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //Total
            Counter counter = new Counter(CounterType.Total);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.63", _printerDevice);
            // Example: Mono 8000 and Color 2500 give Total 10500.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Copias
            counter = new Counter(CounterType.Copier);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // The copier total is also a sum, so it always equals Mono + Color.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Print
            counter = new Counter(CounterType.Printer);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Color is added onto the new counter's starting value instead of assigned, and only
            // the .63 reading is added. Total is Mono plus that one value.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //ScanOriginal
            counter = new Counter(CounterType.ScanOriginal);
            // Scan originals come from the copier branch (.1.4) with the last arc .75, and only
            // Total is set.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Duplex
            counter = new Counter(CounterType.Duplex);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Scan
            counter = new Counter(CounterType.Scan);
            // Scan takes Total from .50 directly, so it is not forced to equal Mono + Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
