/*
 * Supplies model-specific statistics for a colour multifunction device whose capability overrides
 * all set their flag to true. The supply, counter and firmware overrides run the
 * JalrovikStatistics defaults first and then correct them. Supplies take their part number from
 * their description, except waste, which is left blank. Counters are rebuilt in two steps: the
 * loop clears or drops several base entries, and then counters read from model OIDs are appended,
 * including a total summed from three reads. Both the PrinterDevice property and the
 * _printerDevice field are used to reach the device's lists.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikTaskAlfa408 : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which every override below
        /// reads OIDs from and writes results onto.
        /// </summary>
        public JalrovikTaskAlfa408(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        /// <summary>
        /// Jalrovik TASKalfa 408 is Copier
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 408 is Fax
        /// </summary>
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa408 is Color
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa408 is Duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa408 is Scan
        /// </summary>
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa408 Firmware Version
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // Joins sixteen entries, indexes 1 to 16, with '¬', giving fifteen separators. An
            // exception in any single read makes the whole method return an empty string, so one
            // unreadable entry hides all the others.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.1", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.2", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.3", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.4", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.5", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.6", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.7", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.8", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.9", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.10", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.11", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.12", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.13", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.14", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.15", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.11.1.3.16", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// TASKalfa 408
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Every supply first copies its Description into PartNumber. A supply of type Waste is
            // then reset to an empty string, so it ends with no part number.
            foreach (var supply in PrinterDevice.SuppliesList.ToList())
            {
                supply.PartNumber = supply.Description;
                if (supply.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Waste)
                {
                    supply.PartNumber = string.Empty;
                }
            }
        }
        /// <summary>
        /// TASKalfa 408
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Walks a ToList copy so entries can be removed during the loop. The copy-full counter
            // stays listed with Mono and Color forced to 0. The blank, print-total and test-page
            // counters are removed. Blank and test-page are re-added below from model OIDs;
            // print-total is not re-added in this method.
            foreach (var item in PrinterDevice.CountersList.ToList())
            {
                if (item.Type == CounterType.COPY_FULL_PAGE_COUNT)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }

                if (item.Type == CounterType.PRINT_BLANK_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.PRINT_TOTAL_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.TEST_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);
            }

            // Each counter added from here on gets only its Total; Mono and Color are not set in
            // this method.
            var faxCounter = new Counter(CounterType.FAX_TOTAL_PAGE_COUNT);
            faxCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, faxCounter);

            // Re-adds the test-page counter removed in the loop, now with a Total read directly
            // from the device.
            var testpage = new Counter(CounterType.TEST_PAGE_COUNT);
            testpage.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, testpage);


            // Replaces the blank counter removed in the loop with the value of the blank OID that
            // the total below also reads.
            var printBlankPageCountCounter = new Counter(CounterType.PRINT_BLANK_PAGE_COUNT);
            printBlankPageCountCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(PrinterDevice, printBlankPageCountCounter);


            var colorCounter = new Counter(CounterType.PRINT_COLOR_PAGE_COUNT);
            colorCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(PrinterDevice, colorCounter);

            var totalCounter = new Counter(CounterType.TOTAL_PAGE_COUNT);
            // Sums the blank OID, the colour OID and a third OID as fresh requests rather than
            // reusing the Totals just added. For example, 300 + 1200 + 40000 gives a Total of
            // 41500.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(PrinterDevice, totalCounter);

            var Scancount = new Counter(CounterType.SCAN_TOTAL_PAGE_COUNT);
            Scancount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(PrinterDevice, Scancount);

            var copyTotalCounter = new Counter(CounterType.COPY_TOTAL_PAGE_COUNT);
            copyTotalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            // Copy total is the last counter appended; it comes from its own OID, independent of
            // the copy-full counter zeroed in the loop.
            Statistic.AddCounter(PrinterDevice, copyTotalCounter);
        }
    }
}
