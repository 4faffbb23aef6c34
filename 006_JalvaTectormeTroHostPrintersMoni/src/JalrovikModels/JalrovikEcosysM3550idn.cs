/*
 * Records a fixed capability profile and reads firmware, supplies and page counters over SNMP for
 * one printer model, writing the results onto the PrinterDevice it was built with. Each override
 * reads `_printerDevice` for the SNMP target and writes its results back onto it. The supply pass
 * runs the base loader first and then only fills in missing part numbers. The counter pass reads a
 * fixed set of job counters. It then checks one probe value to choose between two index maps of
 * the same per-resolution table, where the .6, .7 and .8 columns give Total, Mono and Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific statistics that replace the base counter logic entirely (no
    /// base.LoadCountersList call) but extend the base supply logic.
    /// </summary>
    public class JalrovikEcosysM3550idn : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited `_printerDevice`, which every override uses as both
        /// the SNMP target and the place where results are written.
        /// </summary>
        public JalrovikEcosysM3550idn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability flags are fixed here instead of being queried: copier, duplex, fax and
        /// scan are set true and color false, so the device always reports as a monochrome
        /// multifunction unit.
        /// </summary>
        public override void GetIsCopier() { _printerDevice.IsCopier = true; }

        public override void GetIsDuplex() { _printerDevice.IsDuplex = true; }

        public override void GetIsColor() { _printerDevice.IsColor = false; }

        public override void GetIsFax() { _printerDevice.IsFax = true; }

        public override void GetIsScan() { _printerDevice.IsScan = true; }

        public override string GetFirmwareVersion()
        {
            // Joins four firmware entries, indexes 1 to 4 of the same column, with "¬" in index
            // order, so a caller splitting on "¬" gets four parts even when one of them is empty.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            // The base loader must run first, because the loop below only patches entries already
            // placed in SuppliesList.
            base.LoadSuppliesList();

            foreach (var supplie in _printerDevice.SuppliesList)
            {
                // The match ignores case because of ToLower, so "TK" and "tk" both count. An
                // existing PartNumber is never overwritten. Description is read without a null
                // check, so every supply needs one.
                if (supplie.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplie.PartNumber))
                    supplie.PartNumber = supplie.Description;
            }
        }

        public override void LoadCountersList()
        {
            var Counter = new Counter(CounterType.Impressao);
            // Only Total is set for the Impressao counter, so its Mono and Color keep whatever the
            // Counter constructor gives them.
            Counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.COPIA);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            // Copy, scan and A3 counts are treated as monochrome only: Mono mirrors Total, and
            // Color is not set.
            Counter.Mono = Counter.Total;
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.DIGITALIZACAO);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Counter.Mono = Counter.Total;
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.PAPEL_A3);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            Counter.Mono = Counter.Total;
            Statistic.AddCounter(_printerDevice, Counter);

            // The fax counters carry just a Total, with no mono/color split.
            Counter = new Counter(CounterType.FAX_IMPRESSAO);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.FAX_ENVIADO);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.FAX_RECEBIDO);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.FOLHAS);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            // FOLHAS is the sum of two entries from the same table (indexes 4 and 1), e.g. 100 +
            // 20 gives Total 120.
            Counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            Counter = new Counter(CounterType.FAX_DIGITALIZACAO);
            Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, Counter);

            // `total` only receives the parse result. What matters is whether the parse succeeds,
            // which decides which index map is used.
            int total;

            // The probe is entry 11 of the .6 column. If its response text parses as an Int32,
            // indexes 1 to 12 are mapped to eleven counters that start with CounterType.Total.
            // Otherwise indexes 1 to 9 are mapped to eight counters, and index 1 becomes
            // TOTAL_1_300x300_1 instead.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out total))
            {
                Counter = new Counter(CounterType.Total);
                // Each counter in this block takes Total from the .6 column, Mono from .7 and
                // Color from .8, all at the same trailing index (here 1).
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1_200x100_05);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1_300x300_1);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_2_300x300);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1_600x600_2);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_3_600x600);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_4_600x600);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_5_1200x600);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_6_1200x1200);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_600X600_OTHER);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1200LPI);
                // TOTAL_1200LPI merges indexes 11 and 12 across all three columns, e.g. Total 30 +
                // 5 = 35, Mono 20 + 4 = 24, Color 10 + 1 = 11.
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                Counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                Counter.Mono = Counter.Total;
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                Counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                Counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);
            }
            else
            {
                // In this map each index moves down: the counter types built from indexes 1–7 in
                // the other branch start here at index 1, and there is no CounterType.Total,
                // TOTAL_1_200x100_05 or TOTAL_4_600x600 counter.
                Counter = new Counter(CounterType.TOTAL_1_300x300_1);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_2_300x300);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1_600x600_2);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_3_600x600);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_5_1200x600);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_6_1200x1200);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_600X600_OTHER);
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);

                Counter = new Counter(CounterType.TOTAL_1200LPI);
                // Indexes 8 and 9 are summed column by column, as the other branch does for 11 and
                // 12, e.g. Total 40 + 2 = 42.
                Counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                Counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                Counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                Counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                Counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, Counter);
            }
        }
    }
}
