/*
 * Reads one printer's page counters over SNMP and fills in missing part numbers on toner supplies.
 * The constructor keeps the PrinterDevice in the inherited _printerDevice field, which every later
 * SNMP read and every Statistic.AddCounter call uses, so it must be set before either loader runs.
 * LoadCountersList builds one Counter at a time, fills it from SnmpHelper readings, and passes it
 * to Statistic.AddCounter before the variable is reused for the next type. Which table entries map
 * to which counter types depends on whether one probe reading parses as an integer.
 * LoadSuppliesList lets the base method run first and then only adjusts part numbers.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using Supplies = JalvaTec.tormeTro.Host.Business.Supplies;
    /// <summary>
    /// Counters and supplies for printers of model TaskAlfa 3501i.
    /// </summary>
    internal class JalrovikTaskAlfa3501i : JalrovikStatistics
    {
        /// <summary>
        /// Every SNMP query and AddCounter call in this class uses the device stored here; the
        /// constructor does not check it for null.
        /// </summary>
        public JalrovikTaskAlfa3501i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Reads each counter from the device and registers it with Statistic.AddCounter in the
        /// order written. Each value is a separate SNMP read, so a counter's Total, Mono and Color
        /// are only as consistent as readings taken one after another.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Total);

            // Total comes from the OIDGeneral reading, and Mono and Color are then derived
            // relative to it.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            // A device that is not color takes Mono equal to Total. Only a color device sums the
            // black column below.
            if (!this._printerDevice.IsColor)
                counter.Mono = counter.Total;

            else
                for (int i = 1; i <= 9; i++)
                    counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i.ToString(), this._printerDevice);

            // Color is whatever the total has left after the black count. For example, Total 1000
            // and Mono 700 give Color 300. When Mono passes Total, no color is derived
            // and Mono is set to zero, so the split is never negative.
            if (counter.Total >= counter.Mono)
                counter.Color = counter.Total - counter.Mono;
            else
                counter.Mono = 0;
            // The Total counter is registered only after the split, so AddCounter receives the
            // final Mono and Color values.
            Statistic.AddCounter(this._printerDevice, counter);

            // Full carriage, full carriage color, half carriage and quarter carriage each take a
            // single reading into Total only; Mono and Color stay as the new Counter holds them.
            counter = new Counter(CounterType.FullCarriage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FullCarriageColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Reverse);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", this._printerDevice);
            // This adds to the value read on the line above instead of replacing it. The plain
            // assignment must stay first, or one of the two color readings is lost.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", this._printerDevice);
            // Total is the sum of all three readings. For example, readings 10, 4 and 2 give
            // Total 16, Mono 10 and Color 6.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.HalfCarriage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.QuarterCarriage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Total is the sum of two readings, the .4 and .1 entries of the table whose .3 entry
            // feeds QuarterCarriage. For example, readings 30 and 12 give Total 42.
            counter = new Counter(CounterType.PlottingImpressionsSinglesided);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", this._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // test only receives the parse result. The branch depends only on whether the reading
            // ending 6.1.11 parses as a whole number.
            int test = 0;
            // When that reading parses, the table is read as twelve entries, with last OID
            // component 1 to 12. Otherwise the else branch reads nine entries and shifts every
            // type down. For example, entry 3 becomes PrintsAndCopies2 here, while entry 1 does in
            // the else branch, where TotalPrintsAndCopies, PrintsAndCopies1 and Copies2 are not
            // produced at all.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice).ToString(), out test))
            {
                // TOTAL PAGES PRINTS
                counter = new Counter(CounterType.TotalPrintsAndCopies);
                // For each type in this branch, Total, Mono and Color are read from the 6, 7 and 8
                // groups with the same last component. These are three independent readings, so
                // Mono plus Color need not equal Total.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                counter.Mono = counter.Total;
                // Mono ends as the 7.1.1 reading; the value copied from Total on the line above
                // does not survive.
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);

                Statistic.AddCounter(_printerDevice, counter);

                // Entries 2 through 10 follow the same pattern, one counter type per last OID
                // component, in the order below.
                counter = new Counter(CounterType.PrintsAndCopies1);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);


                counter = new Counter(CounterType.PrintsAndCopies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies1);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedSinglesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedDoublesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScanToSMB);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Scan);
                // Scan covers entries 11 and 12, and Total, Mono and Color each add both readings.
                // For example, totals 40 and 5 give Total 45.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);
                // If these additions ran before the assignments above, those assignments would
                // overwrite them and drop the entry 12 readings.
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
            else
            {
                // With nine entries, each counter still reads Total, Mono and Color from the same
                // last component. Entry 1 goes to PrintsAndCopies2, and entry 7 ends at ScanToSMB.
                counter = new Counter(CounterType.PrintsAndCopies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies1);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedSinglesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedDoublesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScanToSMB);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Scan);
                // Scan sums entries 8 and 9 here, the same role that entries 11 and 12 play in the
                // other branch.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        /// <summary>
        /// Runs the base supply loading, then gives a part number to supplies that lack one.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Runs first so that the loop below works on the SuppliesList as the base method
            // leaves it.
            base.LoadSuppliesList();

            foreach (Supplies.Supply itemSupply in this._printerDevice.SuppliesList)
            {
                // Matches "tk" anywhere in the lowercased description, so "TK" and "Tk" also
                // match, and a supply that already has a part number keeps it. For example, a
                // description "TK-1" with an empty part number gets part number "TK-1".
                // Description must not be null, because ToLower on null throws
                // NullReferenceException.
                if (itemSupply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(itemSupply.PartNumber))
                    itemSupply.PartNumber = itemSupply.Description;
            }
        }

    }
}
