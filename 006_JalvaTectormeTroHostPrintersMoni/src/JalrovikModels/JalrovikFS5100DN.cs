/*
 * Reads a printer's page counters over SNMP, records each one with Statistic.AddCounter and traces
 * most of them, then fills in missing supply part numbers. The steps match JalrovikFS4020DN except
 * for the black-and-white counter. Here its Total is the sum of separate black and colour reads,
 * not a single value. Paper-size counters take Total, Mono and Color from three sibling table
 * columns at one shared row index. The trace helper is set in the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikFS5100DN : JalrovikStatistics
    {
        /// <summary>
        /// Static, so every instance shares it, and each new instance rebinds it to its own
        /// device's AddressName.
        /// </summary>
        private static TraceHelper _trace;
        public JalrovikFS5100DN(PrinterDevice printerDevice)
        {
            // Every SNMP read in this class is made against the device stored here.
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        public override void LoadCountersList()
        {
            var c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            // The black-and-white counter built next is recorded but not traced.
            _trace.Write("Geral :" + c.Total.ToString());

            //Accounting
            c = new Counter(CounterType.TotalPagesBlackAndWhite);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);// Black
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);// Color
            // Total is derived from the two reads. For example, Mono 3000 and Color 0 give 3000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalA4);
            // Total is read from column .6, Mono from .7 and Color from .8, all at the same
            // trailing index. The index is 1 for A4 and goes up by one for each size below, up to
            // 9.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            // Fallback for a device not flagged as colour that reports zero in both split columns.
            // For example, Total 900, Mono 0 and Color 0 sets Mono to 900. Only A4 gets it.
            if (!PrinterDevice.IsColor && (c.Mono == 0 & c.Color == 0)) { c.Mono = c.Total; }
            _trace.Write("Total A4 :" + c.Total.ToString());
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalB5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total B5 :" + c.Total.ToString());

            c = new Counter(CounterType.TotalA5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total A5 :" + c.Total.ToString());

            c = new Counter(CounterType.TotalFolio);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total Folio :" + c.Total.ToString());

            c = new Counter(CounterType.TotalLegal);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total Legal :" + c.Total.ToString());

            c = new Counter(CounterType.TotalLetter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total Letter :" + c.Total.ToString());

            c = new Counter(CounterType.TotalStatement);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total Statement :" + c.Total.ToString());

            c = new Counter(CounterType.TotalUnknow);
            // Indexes 8 and 9 are added together in each column. For example, Mono 4 and 6 give
            // 10.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Total Unknow :" + c.Total.ToString());
        }

        public override void LoadSuppliesList()
        {
            // The base load has to run first, because the loop only edits supplies already in
            // SuppliesList.
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Lower-casing matches "tk" in any case. An existing PartNumber is never
                // overwritten, and only a null or empty one takes the description.
                if (item.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(item.PartNumber))
                {
                    item.PartNumber = item.Description;
                }
            }
        }
    }
}
