/*
 * Loads a flat set of counters for one device model, each read over SNMP and stored with Mono
 * equal to Total, so none carries a colour share. It overrides none of the capability methods or
 * the firmware read and leaves those to JalrovikStatistics. Its LoadCountersList skips the base
 * counters entirely. Supplies come from the base, with part numbers filled in from descriptions.
 * All work targets the _printerDevice passed to the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikTaskAlfa420i : JalrovikStatistics
    {

        /// <summary>
        /// Stores the device that every later read and write uses; nothing is queried here.
        /// </summary>
        public JalrovikTaskAlfa420i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The base counter load is not called, so every counter from this override comes from the
        /// reads below, each followed by Mono = Total.
        /// </summary>
        public override void LoadCountersList()
        {
            // PrintMono uses the inherited OIDGeneral rather than an OID written in this class.
            var c = new Counter(CounterType.PrintMono);
            c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
            // CopyColor and CopyMono come from neighbouring OIDs ending .2 and .1, and both still
            // record their value as Mono only.
            c = new Counter(CounterType.CopyColor);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // ScanColor sums two reads: 70 and 30 give a Total of 100, which Mono then copies.
            c = new Counter(CounterType.ScanColor);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // From here on, rows 1 to 12 of the .42.2.1.1.1.6.1 table map one by one onto the
            // counter types below, in row order, except that rows 11 and 12 are merged into one
            // counter.
            c = new Counter(CounterType.PrintA3Type);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintA3OtherType);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintA4OtherType);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintA4Type);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyFax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintColorLedger);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintLetter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // PrintMonoA5 adds rows 11 and 12, so reads of 40 and 2 give Total 42 and Mono 42.
            c = new Counter(CounterType.PrintMonoA5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // The loop only sees supplies the base has already loaded.
            base.LoadSuppliesList();
            foreach (var sup in _printerDevice.SuppliesList)
            {
                // Description is compared in lowercase, so TK and Tk match as well. An existing
                // part number is kept, and only an empty or null one is replaced by the
                // description.
                if (sup.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(sup.PartNumber))
                {
                    sup.PartNumber = sup.Description;
                }
            }
        }
    }
}
