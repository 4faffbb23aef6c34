/*
 * Reads a printer's counters over SNMP and registers them per CounterType with
 * Statistic.AddCounter, choosing between two layouts of the per-job table at run time.
 * LoadCountersList first registers General, Copy, Total, OthersColor and three scan counters. It
 * then probes row 11 of the job table. If that response parses as an integer, it reads rows 1 to
 * 12 into eleven job counters; otherwise it reads rows 1 to 9 into eight. LoadSuppliesList runs
 * the base supply loading and then fills empty part numbers from descriptions. Every read targets
 * the inherited _printerDevice, which the constructor sets.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly; it overrides
    /// counter and supply loading from JalrovikStatistics.
    /// </summary>
    class JalrovikM6526CDN : JalrovikStatistics
    {
        /// <summary>
        /// Keeps the device that every SNMP call in both Load methods is sent to; nothing else in
        /// this class sets _printerDevice.
        /// </summary>
        public JalrovikM6526CDN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        /// <summary>
        /// Counters are registered in a fixed order, each built from a new Counter. The first seven
        /// registrations are the same whichever branch runs; only the job-table counters further
        /// down depend on the probe.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.General);

            // General carries only a Total, from the inherited OIDGeneral.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            // Color sums two rows, and Total below adds Mono to it, e.g. Mono 900 with Color reads
            // 100 and 20 gives Color 120 and Total 1020.
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Total);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", this._printerDevice);
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", this._printerDevice);
            // Unlike the Copy counter, Total here comes from its own OID rather than from Mono +
            // Color. Mono and Color keep their table values, so the three fields need not add up.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            
            c = new Counter(CounterType.OthersColor);
            // The chained assignment stores a single read in both Total and Mono; Color is left as
            // the Counter constructor set it.
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanAndSentFax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToEmail);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToFolder);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            int val = 0;
            // The probe reads field 6 of row 11 with GetResponse, converts the response to text
            // and tries to parse it as an integer. Success selects the twelve-row layout below.
            // Any text that does not parse as an integer selects the nine-row layout in the else
            // branch.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out val))
            {
                //Black and White Jobs
                c = new Counter(CounterType.Black);
                // In this layout, each counter reads one row: field 6 into Total, 7 into Mono and
                // 8 into Color. Rows run from 1 for Black to 10 for FaxToPC, and rows 11 and 12
                // both go to Others. Total is read rather than summed, so it need not equal Mono +
                // Color.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                //Color Jobs
                c = new Counter(CounterType.Color);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);

                //Copy
                c = new Counter(CounterType.CopyJobs);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                //Fax
                c = new Counter(CounterType.FaxPrint);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);

                //Printed Jobs
                c = new Counter(CounterType.Print);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Local);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.PCPrints);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Scan);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);


                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToFax);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.FaxToPC);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Others);
                // Others merges rows 11 and 12 by adding each field separately, e.g. row totals 7
                // and 2 give Total 9. Mono and Color are combined the same way a few lines further
                // down.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
                c.Total = c.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);

                c.Mono = c.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
                c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);
            }
            else
            {

                //Copy
                c = new Counter(CounterType.CopyJobs);
                // This layout has no Black, Color or PCPrints rows. CopyJobs starts at row 1 and
                // every later type sits lower than in the branch above, e.g. Print is row 3 here
                // but row 5 there, and Scan is row 5 here but row 8 there.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
                // Mono and Color are read straight from fields 7 and 8 of the same row as Total.
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                //Fax
                c = new Counter(CounterType.FaxPrint);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);

                //Printed Jobs
                c = new Counter(CounterType.Print);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Local);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Scan);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);


                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToFax);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.FaxToPC);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);


                c = new Counter(CounterType.Others);
                // Others again merges two rows, here 8 and 9, field by field. For example, Mono
                // values 4 and 6 give Mono 10, and Total and Color are added the same way.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
                c.Total = c.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
                c.Mono = c.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
                c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);

                Statistic.AddCounter(_printerDevice, c);
            }

        }

        public override void LoadSuppliesList()
        {
            // Must run before the loop so that _printerDevice.SuppliesList holds the supplies the
            // base class loaded.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // A supply qualifies when its lowercased description contains "tk" anywhere and it
                // has no part number (null or empty); the whole description is then used as the
                // part number. For example, "Toner TK-1" with an empty PartNumber becomes
                // PartNumber "Toner TK-1". A supply with an existing part number is left as it is.
                if (item.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(item.PartNumber))
                {
                    item.PartNumber = item.Description;
                }
            }
        }
    }
}
