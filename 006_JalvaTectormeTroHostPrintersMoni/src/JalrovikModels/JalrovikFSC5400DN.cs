/*
 * Collects usage counters and supply details over SNMP for one printer model, building on a shared
 * base statistics class. The constructor stores the device, and both load methods then read that
 * stored device. LoadSuppliesList lets the base populate the supplies first and then fills in
 * missing part numbers. LoadCountersList builds one Counter per usage category from a fixed set of
 * OIDs and registers each one through Statistic.AddCounter. Within each category, the OID ending
 * in 6.1.N supplies Total, 7.1.N supplies Mono and 8.1.N supplies Color, for the same row index N.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific statistics; it overrides only the supplies and counters loading and leaves
    /// the rest to JalrovikStatistics.
    /// </summary>
    class JalrovikFSC5400DN : JalrovikStatistics
    {
        /// <summary>
        /// Sets the inherited _printerDevice field, which every load method passes to SnmpHelper
        /// and Statistic, so it must be assigned before either override runs.
        /// </summary>
        public JalrovikFSC5400DN(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Runs the base supply load first, then patches the resulting entries in place on the
        /// device's SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supplyItem in _printerDevice.SuppliesList)
            {
                // The match ignores case because the description is lowered first, so both "TK"
                // and "tk" qualify. Entries that already carry a part number are left unchanged,
                // and those whose description lacks the text are skipped.
                if (supplyItem.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplyItem.PartNumber))
                {
                    // The whole description string becomes the part number, so entries that reach
                    // this line end up with a part number identical to their description.
                    supplyItem.PartNumber = supplyItem.Description;
                }
            }
        }

        /// <summary>
        /// Each block creates a fresh Counter before reusing the counterItem variable, so filling
        /// in a later category never alters a counter already handed to AddCounter.
        /// </summary>
        public override void LoadCountersList()
        {
            // The device-wide total comes from OIDGeneral, defined in the base class; only Total
            // is set for this counter.
            Counter counterItem = new Counter(CounterType.Device);
            counterItem.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            // The copy total uses its own OID, while Mono and Color come from a different table,
            // so Total is not computed as their sum here.
            counterItem = new Counter(CounterType.Copy);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            // Row index 1 of the 6/7/8 columns holds the printer category; the next blocks step
            // the index through 2 to 7 for the remaining categories.
            counterItem = new Counter(CounterType.Printer);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);

            // Fallback for devices that are not color: if both Mono and Color read 0, Mono takes
            // the Total. For example, Total 1200 with Mono 0 and Color 0 gives Mono 1200. If
            // either reading is nonzero, nothing changes.
            if(!PrinterDevice.IsColor && counterItem.Mono == 0 & counterItem.Color == 0)
            {
                counterItem.Mono = counterItem.Total;
            }

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Printer_From_Email);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Fax);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Fax_Received);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Scan);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Scan_To_Ftp_Smb);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Scan_To_Email);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);

            // This category merges rows 8 and 9 by adding them in each column. For example, Total
            // 40 at index 8 plus 15 at index 9 gives 55, and Mono and Color are summed the same
            // way.
            counterItem = new Counter(CounterType.Scan_From_Box_and_Storage);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counterItem.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);

            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            counterItem.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);

            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            counterItem.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterItem);
        }
    }
}
