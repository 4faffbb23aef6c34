/*
 * Fixes all five capability flags to true and reads five firmware entries. It expands the counters
 * with scan, send and per-category scan totals. Each list override calls the JalrovikStatistics
 * version first and then edits what that call left in SuppliesList or CountersList. These edits
 * therefore depend on the base loading having run in the same call. All device reads go through
 * SnmpHelper against the device stored by the constructor.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific statistics for the TASKalfa 6052ci. It runs the base Jalrovik loading first
    /// and then adjusts the supply part numbers and page counters for this model.
    /// </summary>
    class JalrovikTaskAlfa6052ci : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field; the flag setters write onto it
        /// and every SNMP read in this class queries it.
        /// </summary>
        public JalrovikTaskAlfa6052ci(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6052ci is Copier
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6052ci is Fax
        /// </summary>
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa 6052ci is Color
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6052ci is Duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6052ci is Scan
        /// </summary>
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6052ci Firmware Version
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Reads five entries, indexes 1 to 5, and joins them as 'a¬b¬c¬d¬e'. The catch
                // turns a failure in any of the five reads into an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 6052
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Gives every supply its Description as PartNumber, then clears it for Waste. A waste
            // container therefore ends with an empty part number while toners carry their
            // description text.
            foreach (var supply in _printerDevice.SuppliesList.ToList())
            {
                supply.PartNumber = supply.Description;
                if (supply.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Waste)
                {
                    supply.PartNumber = string.Empty;
                }
            }
        }

        /// <summary>
        /// 6052 Contadores
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Walks a ToList copy so the blank counter can be removed mid-loop. The copy-full
            // counter is kept, but its Mono and Color are zeroed.
            foreach (var item in _printerDevice.CountersList.ToList())
            {
                if (item.Type == CounterType.COPY_FULL_PAGE_COUNT)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }

                if (item.Type == CounterType.PRINT_BLANK_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);
            }

            // Replaces the blank counter removed in the loop with a Total read straight from the
            // device.
            var printBlankPageCountCounter = new Counter(CounterType.PRINT_BLANK_PAGE_COUNT);

            printBlankPageCountCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, printBlankPageCountCounter);

            
            // Colour pages are read from their own OID; this same OID is read again as one term of
            // the total below.
            var colorCounter = new Counter(CounterType.PRINT_COLOR_PAGE_COUNT);
            colorCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, colorCounter);

            var totalCounter = new Counter(CounterType.TOTAL_PAGE_COUNT);
            // Adds three fresh reads: the blank and colour OIDs used above plus a third OID. For
            // example, 300 + 1200 + 40000 gives a Total of 41500.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice) + 
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice)+
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // Scan pages use the same scan OID as the other models in this folder.
            var scanPages = new Counter(CounterType.SCAN_TOTAL_PAGE_COUNT);
            scanPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanPages);

            // The six send counters come in pairs for the local, internet and computer
            // destinations. In each OID the destination index is 1, 2 or 3, and the final index is
            // 1 for the file count or 2 for the page count.
            var fileCounter = new Counter(CounterType.SEND_FILE_COUNT_LOCAL);
            fileCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, fileCounter);

            var fileCounterTO = new Counter(CounterType.SEND_FILE_COUNT_TO_INTERNET);
            fileCounterTO.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, fileCounterTO);

            var fileCounterTOCC = new Counter(CounterType.SEND_FILE_COUNT_TO_COMPUTER);
            fileCounterTOCC.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, fileCounterTOCC);

            var pageCounter = new Counter(CounterType.SEND_TOTAL_PAGE_COUNT_LOCAL);
            pageCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, pageCounter);

            var pageCounterPG = new Counter(CounterType.SEND_TOTAL_PAGE_COUNT_TO_INTERNET);
            pageCounterPG.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, pageCounterPG);

            var pageCounterPGCC = new Counter(CounterType.SEND_TOTAL_PAGE_COUNT_TO_COMPUTER);
            pageCounterPGCC.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, pageCounterPGCC);

            // The six scan counters split copy, fax and other by index 10, 11 or 12 in the OID. A
            // final index of 1 gives the black count and 3 gives the colour count.
            var scanCopyBlack = new Counter(CounterType.SCAN_COPY_BLACK_PAGE_COUNT);
            scanCopyBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanCopyBlack);

            var scanFaxBlack = new Counter(CounterType.SCAN_FAX_BLACK_PAGE_COUNT);
            scanFaxBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanFaxBlack);

            var scanOtherBlack = new Counter(CounterType.SCAN_OTHER_BLACK_PAGE_COUNT);
            scanOtherBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanOtherBlack);

            var scanCopyColor = new Counter(CounterType.SCAN_COPY_COLOR_PAGE_COUNT);
            scanCopyColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanCopyColor);

            var scanFaxColor = new Counter(CounterType.SCAN_FAX_COLOR_PAGE_COUNT);
            scanFaxColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanFaxColor);

            var scanOtherColor = new Counter(CounterType.SCAN_OTHER_COLOR_PAGE_COUNT);
            scanOtherColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanOtherColor);
        }
    }
}
