/*
 * Describes one multifunction model to the monitor and records it as monochrome. The capability
 * overrides write fixed flags onto the PrinterDevice held in _printerDevice. The supply and
 * counter overrides let JalrovikStatistics load its defaults first, then patch the result with
 * values read over SNMP through SnmpHelper. LoadCountersList works in a fixed order: it adds three
 * model counters, rewrites the existing list, and then appends fresh colour, blank and total
 * counters. The constructor must have stored the device before any override runs, because every
 * method reads from it and writes onto it.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikTaskAlfa4002i : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field; every override below queries
        /// this device and writes its results back onto it.
        /// </summary>
        public JalrovikTaskAlfa4002i(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        /// <summary>
        /// Jalrovik TASKalfa 4002i is Copier
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 4002i is Fax
        /// </summary>
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa 4002i is Color
        /// </summary>
        public override void GetIsColor()
        {
            // Sets IsColor to false, so this model is recorded as monochrome.
            this._printerDevice.IsColor = false;
        }
        /// <summary>
        /// Jalrovik TASKalfa 4002i is Duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 4002i is Scan
        /// </summary>
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 4002i Firmware Version
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // Reads ten entries, indexes 1 to 10, and joins their text with '¬', giving nine
            // separators. If any read or ToString throws, the caller gets an empty string rather
            // than a partial list.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.8", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.9", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.10", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// TASKalfa 4002i
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Walks a ToList copy of the supplies. Only the first supply whose Type is TONER_TYPE
            // gets a part number read from one OID, and break stops there. Any later toner
            // supplies keep whatever the base load gave them.
            foreach (var supply in _printerDevice.SuppliesList.ToList())
            {
                if (supply.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TONER_TYPE)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// TASKalfa 4002i
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Copy-black, print-black and scan totals come straight from model OIDs. They are
            // added before the rewrite loop below runs.
            var printcount = new Counter(CounterType.COPY_BLACK_PAGE_COUNT);
            printcount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, printcount);

            var Printcount1 = new Counter(CounterType.PRINT_BLACK_PAGE_COUNT);
            Printcount1.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, Printcount1);

            var Scancount = new Counter(CounterType.SCAN_TOTAL_PAGE_COUNT);
            Scancount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, Scancount);

            // Iterating a ToList copy lets the loop remove entries from CountersList while walking
            // it. Each counter first gets Mono = Total, so Total 5000 gives Mono 5000. The two
            // full-page counters are then set back to Mono 0. The colour and blank counters
            // present at this point are dropped so they can be replaced below.
            foreach (var item in _printerDevice.CountersList.ToList())
            {
                item.Mono = item.Total;

                if (item.Type == CounterType.PRINT_COLOR_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.PRINT_BLANK_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.COPY_FULL_PAGE_COUNT)
                    item.Mono = 0;

                if (item.Type == CounterType.PRINT_FULL_PAGE_COUNT)
                    item.Mono = 0;
            }

            // Added after the loop, so neither the Mono = Total copy nor the removal touches it;
            // its Mono is set to 0 here instead.
            var colorCounter = new Counter(CounterType.PRINT_COLOR_PAGE_COUNT);
            colorCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            colorCounter.Mono = 0;
            Statistic.AddCounter(_printerDevice, colorCounter);

            var printBlankPageCountCounter = new Counter(CounterType.PRINT_BLANK_PAGE_COUNT);
            printBlankPageCountCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            printBlankPageCountCounter.Mono = 0;
            Statistic.AddCounter(_printerDevice, printBlankPageCountCounter);

            var totalCounter = new Counter(CounterType.TOTAL_PAGE_COUNT);
            // Sums three separate reads, two of which repeat the blank and colour OIDs used above.
            // For example, 40000 + 300 + 1200 gives a Total of 41500.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            totalCounter.Mono = 0;
            Statistic.AddCounter(_printerDevice, totalCounter);
        }
    }
}
