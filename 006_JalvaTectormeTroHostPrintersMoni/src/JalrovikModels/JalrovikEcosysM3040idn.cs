/*
 * Reads the usage counters and adjusts supply part numbers for another printer model, through the
 * same SnmpHelper.GetResponseInt32 and Statistic.AddCounter path as its sibling models. Unlike
 * them, its ADF counter splits Total into mono and colour using the device's IsColor flag, which
 * must already be set when LoadCountersList runs. Each tray counter reads only column 6 and copies
 * it to Mono. LoadSuppliesList runs the base load and then derives missing part numbers from the
 * description, minus its last character.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Subclass of JalrovikStatistics that overrides counter loading and supply post-processing for
    /// this model.
    /// </summary>
    internal class JalrovikEcosysM3040idn : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that every read and every AddCounter call below uses.
        /// </summary>
        public JalrovikEcosysM3040idn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var printerDevice = _printerDevice;

            // On a device not flagged as colour, mono is the ADF total. Otherwise the mono columns
            // of tray rows 1 to 9 are added up.
            var c = new Counter(CounterType.Adf);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Only the for loop belongs to the else branch, so the split below runs for both kinds
            // of device. On a mono device Mono equals Total, and the split gives colour 0.
            if (!_printerDevice.IsColor)
                c.Mono = c.Total;
            else
            for (var y = 1; y <= 9; y++)
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + y, _printerDevice);

            // Colour is whatever the total exceeds the summed mono by. For example, total 500 with
            // mono 450 gives colour 50. When mono passes the total, mono is reset to 0
            // and colour stays at its default.
            if (c.Total >= c.Mono)
                c.Color = c.Total - c.Mono;
            else
                c.Mono = 0;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.PagesDuplex);
            // Mono is read first and copied into Total, so for pages and duplex pages the two
            // always match.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c.Total = c.Mono;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Pages);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            c.Total = c.Mono;
            Statistic.AddCounter(printerDevice, c);

            // The total is mono plus colour indexes 3 and 2.
            c = new Counter(CounterType.PagesPrinted);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            // For example, mono 800 with colour readings 120 and 30 gives colour 150 and total
            // 950.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Sheet);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            // MediaPath uses column 3, while MediaPath_All below adds columns 4 and 1.
            c = new Counter(CounterType.MediaPath);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.MediaPath_All);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.ScanMono);
            // ScanMono reads one value and copies it into Total.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            c.Total = c.Mono;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray1);
            // Tray rows map to different counters than on the other models: row 2 is manual feed,
            // row 5 optional tray II, row 7 common tray, and rows 8 and 9 together make Internal3.
            // Only Total is read, and Color is never set.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_ManualFeed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Tray4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_OptionalTray_II);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Duplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_CommonTray);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);

            c = new Counter(CounterType.Trays_Internal3);
            // Internal3 adds the totals of rows 8 and 9, and Mono copies the sum.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // The base load fills SuppliesList; the loop only edits what it finds there.
            base.LoadSuppliesList();
            // The part number is the description without its last character, so "TK-ABC1" becomes
            // "TK-ABC". Because a matching description contains "tk", it has at least two
            // characters and Remove always gets a valid index.
            foreach (var supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description.Remove(supply.Description.Length - 1, 1);
        }
    }
}
