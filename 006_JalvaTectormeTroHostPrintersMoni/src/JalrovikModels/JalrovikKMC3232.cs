/*
 * Reads a printer's page and job counters over SNMP and registers them against the PrinterDevice
 * passed to the constructor, one Counter per CounterType. LoadCountersList makes a fixed sequence
 * of SnmpHelper.GetResponseInt32 reads. It combines some of them into Mono, Color and Total values
 * and hands each finished Counter to Statistic.AddCounter. LoadSuppliesList relies on
 * base.LoadSuppliesList having filled _printerDevice.SuppliesList before it supplies missing part
 * numbers. Both methods read the inherited _printerDevice field, which the constructor sets.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific statistics: overrides counter and supply loading, and inherits OIDGeneral,
    /// _printerDevice and the base supply logic from JalrovikStatistics.
    /// </summary>
    public class JalrovikKMC3232 : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read in this class targets; both Load methods use
        /// _printerDevice, so they depend on it being set here.
        /// </summary>
        public JalrovikKMC3232(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        /// <summary>
        /// Builds and registers counters in a fixed order, creating a new Counter for each type so
        /// that no value set for one type carries into the next.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.General);

            // The General counter carries only a Total, read from the inherited OIDGeneral; Mono
            // and Color stay as the Counter constructor leaves them.
            c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", this._printerDevice);
            // Color adds two rows to one value, e.g. 200 from the first read and 50 from this one
            // give Color 250.
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", this._printerDevice);
            // Total is derived rather than read: with Mono 1000 and Color 250 it becomes 1250, so
            // it always matches the two fields above it.
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Total);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", this._printerDevice);
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", this._printerDevice);
            c.Total = c.Mono + c.Color;

            // A zero sum is taken to mean the table gave no data, so Total comes from a single
            // separate OID instead and is copied into Mono; the fallback leaves Color unchanged.
            if (c.Total == 0)
            {
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.18.4.1.2.1.1", this._printerDevice);
                c.Mono = c.Total;
            }

            Statistic.AddCounter(_printerDevice, c);

            //Can include fax printer
            c = new Counter(CounterType.Fax);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", this._printerDevice);
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", this._printerDevice);
            c.Total = c.Mono + c.Color;

            Statistic.AddCounter(_printerDevice, c);

            // The scan counters from here to ScanToFolder each carry only a Total, taken from one
            // OID.
            c = new Counter(CounterType.ScanAndSentFax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToMail);
            c.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.1347.42.3.1.3.1.1.4", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToFolder);
            c.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.1347.42.3.1.3.1.1.3", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

            //Black and White Jobs
            c = new Counter(CounterType.Black);
            // From here on, each job type reads one row of the same table. The arc after
            // 42.2.1.1.1 selects the field: 6 goes to Total, 7 to Mono and 8 to Color. The final
            // arc selects the row, from 1 for Black up to 12. Total is read directly rather than
            // summed, so it need not equal Mono + Color.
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
            // Others merges rows 11 and 12 into one counter by adding each field separately. For
            // example, totals of 5 and 3 give Total 8, and Mono and Color are built the same way
            // further down.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
            c.Total = c.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);

            // Row 12's Mono and Color are added to the row-11 values read just above, matching how
            // Total was combined.
            c.Mono = c.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
            c.Color = c.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);

            Statistic.AddCounter(_printerDevice, c);

        }

        public override void LoadSuppliesList()
        {
            // Runs first so that SuppliesList is populated before the loop inspects it.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Matching is by substring after lowercasing, so "TK" anywhere in the description,
                // in any letter case, qualifies. Only supplies with a null or empty PartNumber are
                // changed; their description becomes the part number, so "Toner TK-1" ends up with
                // PartNumber "Toner TK-1". A supply that already has a part number keeps it.
                if (item.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(item.PartNumber))
                {
                    item.PartNumber = item.Description;
                }
            }
        }
    }
}
