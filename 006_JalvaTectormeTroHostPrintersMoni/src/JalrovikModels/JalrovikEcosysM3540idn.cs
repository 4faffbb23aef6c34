/*
 * Describes a printer model whose capability flags are fixed constants rather than device
 * readings. Its firmware version joins six OID responses with a separator, its supply part numbers
 * are filled from descriptions, and its counters mostly read a single Total per CounterType. The
 * Get overrides write directly to the stored PrinterDevice. Counters and supplies follow the
 * shared pattern: SnmpHelper reads the values, and Statistic.AddCounter or the base supply load
 * stores them.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Unlike the other two models, this class is public and overrides the capability, firmware,
    /// supply and counter hooks of JalrovikStatistics.
    /// </summary>
    public class JalrovikEcosysM3540idn : JalrovikStatistics
    {
        public JalrovikEcosysM3540idn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability overrides set fixed values without querying the device: copier, fax,
        /// duplex and scan are true, and colour is false.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Queries OID suffixes 1 to 6 in order, appending each response followed by "¬". It then
        /// cuts from the last "¬", so the separator appears only between parts: responses a to f
        /// give "a¬b¬c¬d¬e¬f", and six empty responses give "¬¬¬¬¬".
        /// </summary>
        public override string GetFirmwareVersion()
        {
            var l_sResponseFirmware = "";
            var l_sOidFirmware = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
            for (var i = 1; i <= 6; i++)
                l_sResponseFirmware = l_sResponseFirmware + SnmpHelper.GetResponse(l_sOidFirmware + i, _printerDevice) +
                                      "¬";
            // LastIndexOf always finds at least the separator appended in the last loop pass, so
            // Remove gets a valid index.
            return l_sResponseFirmware.Remove(l_sResponseFirmware.LastIndexOf("¬"));
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Here the whole description becomes the missing part number, unchanged, for supplies
            // whose description contains "tk" in any case.
            foreach (var supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
        }

        public override void LoadCountersList()
        {
            var printerDevice = _printerDevice;

            // ADF, ScanMono, sheet, media path and tray counters set only Total; Mono and Color
            // keep whatever the Counter constructor gives.
            var c = new Counter(CounterType.Adf);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Pages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            // The page counters copy Total into Mono, which fits the fixed IsColor false above.
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.PagesDuplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.PagesDuplex_All);
            // PagesDuplex_All reads column 4 of the same row that gives pages (column 1) and
            // duplex pages (column 2).
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.ScanMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Sheet);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Sheet_All);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.MediaPath_All);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            // Only tray rows 1, 3, 6 and 2 are read for this model.
            c = new Counter(CounterType.Trays_Tray1);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Duplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_ManualFeed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            Statistic.AddCounter(printerDevice, c);
        }
    }
}
