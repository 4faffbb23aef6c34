/*
 * Collects this model's usage counters straight from SNMP instead of through the base loader, and
 * fills supply part numbers after the base supply load. LoadCountersList builds one Counter per
 * category, fills Total, Mono and Color from device readings, and hands each to
 * Statistic.AddCounter in a fixed order. A probe read picks one of two layouts for the per-size
 * copy table, and the index-to-size mapping differs between them. Every SNMP read goes through the
 * device stored by the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysP2135dn : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in _printerDevice, which every SNMP read and every AddCounter call in
        /// this class uses, so it must be set before either loader runs.
        /// </summary>
        public JalrovikEcosysP2135dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Does not call base.LoadCountersList, so only the counters added here reach the device.
        /// The local counter variable is reused: each block creates a new Counter, fills it, and
        /// passes it to Statistic.AddCounter before the variable is reassigned.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalBlackAndWhiteCopies);

            // If the printer is monochrome, the whole total counts as mono and the per-size mono
            // readings are not added.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Total is read from OIDGeneral. The colour branch sums column 7 of the per-size table
            // over indexes 1 to 9, whichever layout the device uses.
            if (!_printerDevice.IsColor)//Only BW equipament
                counter.Mono = counter.Total;

            // A colour device adds the mono copy count of table indexes 1 to 9 to Mono.
            else
            for (int i = 1; i <= 9; i++)
                counter.Mono = counter.Mono + (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i.ToString(), _printerDevice));

            // Color is only the part of Total that is not mono. When Mono passes Total,
            // Mono is reset to 0 and Color stays at its default value.
            if (counter.Total >= counter.Mono)
                counter.Color = counter.Total - counter.Mono;
            else
            {
                counter.Mono = 0;
            }

            // Example for a colour device: Total 1000 and summed Mono 700 give Color 300. With
            // summed Mono 1200, Mono becomes 0 and Color is left as the new Counter had it.
            Statistic.AddCounter(_printerDevice, counter);



            // Mono comes from index 1, and Color is the sum of indexes 3 and 2 of the same column.
            // Total is computed rather than read: 500 + 40 + 60 gives 600.
            counter = new Counter(CounterType.TotalPrintedBlackAndWhitePages);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            // Only Mono is read here, so Total equals Mono plus whatever Color a new Counter
            // starts with.
            counter = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Prints
            counter = new Counter(CounterType.TotalPrints);
            // Uses the same pattern as the page counter but reads column 3 of that table: Mono
            // from index 1, Color from indexes 3 and 2, and Total as their sum.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Scans

            GetSpecificScans();


            // The value read at index 11 of column 6 chooses the layout. If it parses as an
            // integer, indexes 1 to 12 are read, with 11 and 12 merged into GGBigFormat; otherwise
            // indexes 1 to 9 are read with a shifted mapping. In both layouts column 6 gives
            // Total, column 7 Mono and column 8 Color for each index.
            int val = 0;
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out val))
            {
                // Index 1 maps to A4 in this layout. When the counter is added, Mono holds the
                // column 7 reading at that index.
                counter = new Counter(CounterType.CopyFormatA4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 2 maps to A6. Total, Mono and Color come from columns 6, 7 and 8 at index
                // 2.
                counter = new Counter(CounterType.CopyFormatA6);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 3 maps to B4 here, whereas the other layout reads B4 from index 1.
                counter = new Counter(CounterType.CopyFormatB4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 4 maps to Legal in this layout.
                counter = new Counter(CounterType.CopyFormatLegal);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 5 maps to Exec.
                counter = new Counter(CounterType.CopyFormatExec);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 6 maps to Letter.
                counter = new Counter(CounterType.CopyFormatLetter);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 7 maps to the mixed-size counter, which exists only in this layout.
                counter = new Counter(CounterType.CopySizeMixed);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 8 maps to C size.
                counter = new Counter(CounterType.CopyFormatCSize);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 9 maps to Other.
                counter = new Counter(CounterType.CopyFormatOther);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 10 maps to A3.
                counter = new Counter(CounterType.CopyFormatA3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Indexes 11 and 12 are merged for each column. For example, Total 20 + 5 gives
                // 25, and Mono and Color are summed the same way from columns 7 and 8.
                counter = new Counter(CounterType.GGBigFormat);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                counter.Mono = counter.Total;

                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                counter.Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
            else
            {
                // This layout has no A4, A6 or mixed-size counters, and its indexes start with B4
                // at index 1. Each block reads Total, Mono and Color directly from columns 6, 7
                // and 8.
                counter = new Counter(CounterType.CopyFormatB4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 2 maps to Legal.
                counter = new Counter(CounterType.CopyFormatLegal);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 3 maps to Exec.
                counter = new Counter(CounterType.CopyFormatExec);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 4 maps to Letter.
                counter = new Counter(CounterType.CopyFormatLetter);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 5 maps to C size.
                counter = new Counter(CounterType.CopyFormatCSize);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 6 maps to Other.
                counter = new Counter(CounterType.CopyFormatOther);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 7 maps to A3.
                counter = new Counter(CounterType.CopyFormatA3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Indexes 8 and 9 are merged for all three columns. For example, Mono readings of
                // 3 and 4 give 7.
                counter = new Counter(CounterType.GGBigFormat);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        /// <summary>
        /// Runs the base supply load first, then fills PartNumber from Description for supplies
        /// whose description contains "tk" in any case. Supplies that already have a part number
        /// are left unchanged.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
        }

    }
}
