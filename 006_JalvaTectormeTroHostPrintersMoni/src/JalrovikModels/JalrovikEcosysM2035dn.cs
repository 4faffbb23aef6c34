/*
 * Builds the usage counters and fixes up supply part numbers for one printer model. Each counter
 * field comes from SnmpHelper.GetResponseInt32, called with an OID string and the device stored by
 * the constructor. LoadCountersList creates a new Counter for each CounterType, fills its Total,
 * Mono and Color, and passes it with the device to Statistic.AddCounter, so counters are added in
 * the order of the blocks. LoadSuppliesList calls the base load first and then only fills in empty
 * part numbers, so it depends on the base having filled _printerDevice.SuppliesList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific subclass of JalrovikStatistics that overrides only counter loading and the
    /// supply post-processing; everything else comes from the base.
    /// </summary>
    internal class JalrovikEcosysM2035dn : JalrovikStatistics
    {
        /// <summary>
        /// The device passed here is the one every method below queries and writes to, so it has to
        /// be set before either load method runs.
        /// </summary>
        public JalrovikEcosysM2035dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The local is the same reference as the field; the code uses the two interchangeably.
            var printerDevice = _printerDevice;

            // The ADF counter takes only Total, read from the inherited OIDGeneral; Mono and Color
            // keep whatever the Counter constructor sets.
            var c = new Counter(CounterType.Adf);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.PagesDuplex);
            // The chained assignment puts the same reading into both Mono and Total.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Pages);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.PagesPrinted);
            // Colour adds indexes 3 and 2, and Total is recomputed from the parts rather than
            // read: mono 1000 with 200 and 50 gives colour 250 and total 1250.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Sheet);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.MediaPath_All);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            // In the tray rows, OID column 6 is Total, 7 is Mono and 8 is Color, and the last
            // number picks the row.
            c = new Counter(CounterType.Trays_Tray1);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            // A zero mono reading falls back to the tray total: total 300 with mono 0 gives mono
            // 300, while a non-zero mono is kept as read.
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray2);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_ManualFeed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Duplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(printerDevice, c);
            if (c.Mono == 0)
                c.Mono = c.Total;

            c = new Counter(CounterType.Trays_OptionalTray_I);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_OptionalTray_II);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_CommonTray);
            // Rows 5 and 9 are not queried for this model; the common tray is row 10.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Internal3);
            // Two rows, 11 and 12, are combined: Total, Mono and Color each add both rows'
            // readings. For example, totals 40 and 60 give 100, and if both mono readings are 0
            // the fallback sets Mono to 100.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
            if (c.Mono == 0)
                c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // The base load has to run first, because the loop below only edits the supplies it
            // has already put in SuppliesList.
            base.LoadSuppliesList();
            // Only supplies whose lower-cased description contains "tk" and whose part number is
            // null or empty are changed. They get the whole description as their part number, and
            // existing part numbers are left alone.
            foreach (var supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
        }
    }
}
