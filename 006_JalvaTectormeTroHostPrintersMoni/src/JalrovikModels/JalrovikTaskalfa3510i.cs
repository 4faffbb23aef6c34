/*
 * Reads one printer's counters over SNMP and fills in missing part numbers for supplies whose
 * description contains tk. The constructor stores the device in the inherited _printerDevice
 * field, and every query and Statistic.AddCounter call goes through it. LoadCountersList builds
 * one Counter at a time and registers it before reusing the variable. Apart from the first Total
 * counter, each counter here sets Mono equal to its Total, and no counter is given a Color value.
 * A probe reading decides between a twelve-entry and a nine-entry layout of the page table.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using Supplies = JalvaTec.tormeTro.Host.Business.Supplies;
    /// <summary>
    /// Counters and supplies for printers of model Taskalfa 3510i.
    /// </summary>
    internal class JalrovikTaskalfa3510i : JalrovikStatistics
    {
        /// <summary>
        /// Creates a new instance of Taskalfa3510i.
        /// </summary>
        /// <param name="printerDevice">Printer which the Taskalfa 3510i belongs to </param>
        public JalrovikTaskalfa3510i(PrinterDevice printerDevice)
        {
            // Every SNMP read and AddCounter call in this class uses the device stored here, so it
            // must be set before LoadCountersList or LoadSuppliesList runs.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Load the list of counters.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Total);
            // Unlike the other counters here, the Total counter gets no Mono or Color value; only
            // the OIDGeneral reading is stored.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            // FULL CARRIAGE MONOCROMATIC
            counter = new Counter(CounterType.FullCarriage);
            // In this chained assignment, GetResponseInt32 runs once and its value goes to Mono
            // and then to Total, so both hold the same reading.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // FULL CARRIAGE COLOR
            counter = new Counter(CounterType.FullCarriageColor);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            // REVERSE
            counter = new Counter(CounterType.Reverse);
            // Reverse comes from a single reading here, the .4 entry of the full carriage table,
            // rather than from a sum of separate readings.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // HALF CARRIAGE
            counter = new Counter(CounterType.HalfCarriage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // QUARTER CARRIAGE
            counter = new Counter(CounterType.QuarterCarriage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // PLOTTER IMPRESSIONS SINGLE SIDE
            counter = new Counter(CounterType.PlottingImpressionsSinglesided);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", this._printerDevice);
            // This adds the .1 reading to the .4 reading, the two entries around the .3 entry that
            // feeds QuarterCarriage, and Mono then copies the sum. For example, 30 and 12 give
            // Total and Mono 42.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalColorPrints);
            // TotalColorPrints also gets Mono equal to its Total, like every counter after the
            // first.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);



            int test = 0;
            // test only receives the parse result; what matters is whether the reading ending
            // 6.1.11 parses as an integer. If it does, twelve entries are read with last component
            // 1 to 12. If not, nine are read and each counter type takes a lower entry. For
            // example, PrintsAndCopies2 reads entry 3 in the first branch but entry 1 in the
            // second.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice).ToString(), out test))
            {
                // TOTAL PAGES PRINTS
                counter = new Counter(CounterType.TotalPrintsAndCopies);
                // Each counter in this branch reads only the 6-group entry with its own last
                // component. Entries 1 through 10 map to one type each, in the order below.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies1);
                // This counter is built and passed to AddCounter before the variable is replaced
                // on the next step.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies1);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedSinglesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedDoublesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScanToSMB);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                // TOTAL NB PAGES SCAN
                counter = new Counter(CounterType.Scan);
                // Scan adds entries 11 and 12, and Mono then mirrors that sum.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
            }
            else
            {
                // TotalPrintsAndCopies, PrintsAndCopies1 and Copies2 are not produced on this
                // path. Entry 1 starts at PrintsAndCopies2 and entry 7 ends at ScanToSMB.
                counter = new Counter(CounterType.PrintsAndCopies2);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintsAndCopies4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Copies1);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedSinglesided);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.PrintedDoublesided);
                // PrintedDoublesided is built here and passed to AddCounter before the variable is
                // replaced by the ScanToSMB counter below.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScanToSMB);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Scan);
                // Scan sums entries 8 and 9 in this layout. For example, readings 25 and 5 give
                // Total and Mono 30.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        /// <summary>
        /// Load the list of supplies.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Base loading runs first so that the loop below sees the SuppliesList as the base
            // method leaves it.
            base.LoadSuppliesList();

            foreach (Supplies.Supply itemSupply in this._printerDevice.SuppliesList)
            {
                // The check lowercases Description, so "TK" and "Tk" also match. Only supplies
                // with a null or empty PartNumber get the Description copied in. A null
                // Description throws NullReferenceException at ToLower.
                if (itemSupply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(itemSupply.PartNumber))
                    itemSupply.PartNumber = itemSupply.Description;
            }
        }
    }
}
