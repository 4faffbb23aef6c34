/*
 * Reads a printer's page counters over SNMP and records each one with Statistic.AddCounter, then
 * fills gaps in the supply list that the base class loads. LoadCountersList builds a new Counter
 * for each figure: the overall total from OIDGeneral, a single-value black-and-white total, and
 * one counter per paper size. Each paper-size counter takes its Total, Mono and Color from three
 * sibling table columns at the same row index. Each value is written to the trace helper created
 * in the constructor. LoadSuppliesList depends on the base load having already filled the device's
 * SuppliesList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikFS4020DN : JalrovikStatistics
    {
        /// <summary>
        /// Static, so every instance of the class shares it, and each constructor call replaces it
        /// with a helper bound to the newest device's AddressName.
        /// </summary>
        private static TraceHelper _trace;
        /// <summary>
        /// Every SNMP read in this class is made against the device stored here.
        /// </summary>
        public JalrovikFS4020DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        public override void LoadCountersList()
        {
            var c = new Counter(CounterType.Total);
            // OIDGeneral comes from the base class, and this counter sets only Total.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            _trace.Write("Geral :" + c.Total.ToString());

            c = new Counter(CounterType.TotalPagesBlackAndWhite);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            // The device returns one figure here, so it is copied into Mono and the counter reads
            // as all mono.
            c.Mono = c.Total;
            _trace.Write("Print Total Unico :" + c.Total.ToString());
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalA4);
            // The paper-size rows follow one pattern: Total from column .6, Mono from .7 and Color
            // from .8, all at the same trailing index. The index is 1 for A4 and goes up by one
            // for each size that follows, up to 9.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            // Fallback for a device not flagged as colour that leaves both split columns at zero.
            // For example, Total 1500, Mono 0 and Color 0 gives Mono 1500. If either split is
            // non-zero, the values read stand, and no other size gets this fallback.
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
            // Indexes 8 and 9 are added into one counter, separately in each of the three columns.
            // For example, Total 10 at index 8 and 5 at index 9 gives 15.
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
            // The base load has to run first, because the loop below only edits supplies already
            // in SuppliesList.
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // The lower-cased match finds "tk" in any letter case. Only a null or empty
                // PartNumber is replaced, so a part number the device reported is kept.
                if (item.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(item.PartNumber))
                {
                    item.PartNumber = item.Description;
                }
            }
        }
    }
}
