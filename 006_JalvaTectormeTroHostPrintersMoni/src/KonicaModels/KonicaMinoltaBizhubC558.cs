/*
 * Describes one Konica multifunction model: it reports every capability flag as present without
 * querying the device, builds a long firmware report from a series of vendor SNMP reads, replaces
 * several counters from the shared default engine with values read directly, and adds a waste-bin
 * supply to the base supplies. Every method works on the device passed to the constructor through
 * _printerDevice, and counters and supplies are added to it through Statistic.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhubC558 : KonicaStatistics
    {
        public KonicaMinoltaBizhubC558(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Each capability override assigns a constant and makes no SNMP query, so the flags are
        /// true for this model whatever the device itself would report.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Builds one string of label and value segments separated by the ¬ character, with no
        /// separator before the first segment or after the last; each value is the string form of
        /// one SNMP response, and the OIDs differ only in their final index.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // The first segment opens the string without a separator, and every later line appends
            // ¬ before its label, so a consumer can split on ¬ to get the segments back in this
            // order.
            string fVersion = "MFP Card Version: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString();
            fVersion += "¬MFP Controller BOOT Program: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString();
            fVersion += "¬MFP Controller Linux Base: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString();
            fVersion += "¬MFP Controller Kernel Progr: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString();
            fVersion += "¬MFP Controller SubSet: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.5", _printerDevice).ToString();
            fVersion += "¬MFP Controller: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.6", _printerDevice).ToString();
            fVersion += "¬MFP Controller System: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.7", _printerDevice).ToString();
            fVersion += "¬MFP Controller Print Controller: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.8", _printerDevice).ToString();
            fVersion += "¬MFP Controller Print Controller Font: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.9", _printerDevice).ToString();
            fVersion += "¬MFP Controller Print Controller Demo Page: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.10", _printerDevice).ToString();
            fVersion += "¬MFP Controller MIO: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.11", _printerDevice).ToString();
            fVersion += "¬MFP Controller PIC: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.12", _printerDevice).ToString();
            fVersion += "¬MFP Controller PIC Image Parameter: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.13", _printerDevice).ToString();
            fVersion += "¬MFP Controller Thread Image Parameter: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.14", _printerDevice).ToString();
            // The final indices are not contiguous, since some values between the queried ones are
            // skipped; a label is tied to its index only by its place in this sequence.
            fVersion += "¬Image Reader Controller: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.16", _printerDevice).ToString();
            fVersion += "¬Machine Controller: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.17", _printerDevice).ToString();
            fVersion += "¬Machine Controller BOOT: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.18", _printerDevice).ToString();
            fVersion += "¬Machine Controller Printer: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.19", _printerDevice).ToString();
            fVersion += "¬Machine Controller Media: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.20", _printerDevice).ToString();
            fVersion += "¬Machine Controller IO: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.21", _printerDevice).ToString();
            fVersion += "¬Machine Controller Scanner: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.22", _printerDevice).ToString();
            fVersion += "¬Panel CPU: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.23", _printerDevice).ToString();
            fVersion += "¬SCB: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.24", _printerDevice).ToString();
            fVersion += "¬Power Sub - CPU: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.25", _printerDevice).ToString();
            fVersion += "¬SATA Controller: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.26", _printerDevice).ToString();
            fVersion += "¬Integrated Printer Driver Version: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.27", _printerDevice).ToString();
            fVersion += "¬Operation Panel Message Data: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.32", _printerDevice).ToString();
            fVersion += "¬ADF: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.33", _printerDevice).ToString();
            fVersion += "¬Movie Data: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.45", _printerDevice).ToString();
            fVersion += "¬Dictionary Data: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.46", _printerDevice).ToString();
            fVersion += "¬OCR Library: " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.47", _printerDevice).ToString();
            // Each line is a separate SNMP request, and there is no try/catch here, so an
            // exception from any single read propagates and no partial string is returned.
            fVersion += "¬Panel Sound Data : " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.49", _printerDevice).ToString();

            return fVersion;
        }

        /// <summary>
        /// Starts from the default engine's counters, then swaps out the color, scanned and fax
        /// counters for model-specific ones; the jam and duplex counters are removed and not
        /// replaced.
        /// </summary>
        public override void LoadCountersList()
        {
            var engine = new KonicaDefaultEngine(_printerDevice);
            engine.LoadCountersList();
            // Iterating over a ToList copy lets the loop remove items from CountersList itself
            // without changing the sequence being enumerated, and every matching counter is
            // removed, not just the first.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
                if (counter.Type.Equals(CounterType.Color) || counter.Type.Equals(CounterType.Jams) || counter.Type.Equals(CounterType.Duplex) || counter.Type.Equals(CounterType.Scanned) || counter.Type.Equals(CounterType.Faxes))
                    _printerDevice.CountersList.Remove(counter);

            var c = new Counter(CounterType.Color);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            // Color is the sum of three vendor counters and Total adds Mono to it, e.g. Mono 5000
            // with color reads of 1000, 200 and 300 gives Color 1500 and Total 6500.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // The fax and scanned counters carry only a Total, each from a single SNMP read in the
            // same vendor table.
            var counterFax = new Counter(CounterType.Faxes);
            counterFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterFax);

            var counterCopy = new Counter(CounterType.Scanned);
            counterCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopy);
        }

        /// <summary>
        /// Keeps the supplies from the base class and appends a dry waste bin entry, read from two
        /// OIDs that share the index suffix .1.13.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            Supply supply;
            supply = new Supply(SupplyType.DryWasteBin);
            supply.ColorantValue = "NoApply";
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice).ToString();
            supply.MaxCapacity = (int)Utils.Counter.NoApply;
            // StatusRemain and Level come from the same OID, so they hold two separate reads of
            // one value; MaxCapacity is set to the NoApply marker instead of a real capacity.
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
            Statistic.AddSupply(_printerDevice, supply);
        }
    }
}
