/*
 * Describes a public model class that sets all five capability flags to true. It fills in missing
 * toner part numbers from descriptions and rebuilds the blank and colour counters. It also adds
 * send and scan totals and reads a long firmware string. Both list overrides call the
 * JalrovikStatistics version first, so they only adjust what the base loading put into
 * SuppliesList and CountersList. Every SNMP read uses the device passed to the constructor.
 * GetFirmwareVersion has no exception handling, so a failed read there reaches the caller.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa6053ci : JalrovikStatistics
    {
        #region Construtor
        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which the flag setters write
        /// onto and every read below queries.
        /// </summary>
        public JalrovikTaskAlfa6053ci(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            this._printerDevice = pd;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Jalrovik TASKalfa 6053ci is Color
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa 6053ci is Duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa 6053ci is Fax
        /// </summary>
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Jalrovik TASKalfa 6053ci is Scan
        /// </summary>
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
        /// <summary>
        /// Jalrovik TASKalfa 6053ci is Copier
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Supplies
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Iterates SuppliesList directly, because only PartNumber changes, never the list
            // itself. A supply qualifies when its lower-cased Description contains 'tk' anywhere
            // and its PartNumber is null or empty. So 'Toner TK-X' becomes its own part number,
            // while a supply whose part number is already set is left alone. Every Description
            // must be non-null, since ToLower is called on it.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
            }
        }
        /// <summary>
        /// Contadores
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Walks a ToList copy so entries can be removed mid-loop. The copy-full counter is
            // kept with Mono and Color zeroed, while the blank and colour counters are dropped and
            // re-added below from model OIDs.
            foreach (var item in _printerDevice.CountersList.ToList())
            {
                if (item.Type == CounterType.COPY_FULL_PAGE_COUNT)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }

                if (item.Type == CounterType.PRINT_BLANK_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);

                if (item.Type == CounterType.PRINT_COLOR_PAGE_COUNT)
                    _printerDevice.CountersList.Remove(item);
            }

            // Replaces the blank counter removed in the loop with a Total read directly from the
            // device.
            var printBlankPageCountCounter = new Counter(CounterType.PRINT_BLANK_PAGE_COUNT);

            printBlankPageCountCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, printBlankPageCountCounter);

            // Replaces the colour counter removed in the loop, so the listed value comes from the
            // model OID rather than from the base loading.
            var colorCounter = new Counter(CounterType.PRINT_COLOR_PAGE_COUNT);
            colorCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, colorCounter);

            // Six send counters follow in pairs for the local, internet and computer destinations.
            // In each OID the destination index is 1, 2 or 3, and the final index is 1 for files
            // or 2 for pages.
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

            // The scan total is appended last; only Total is set on this and the other counters
            // added in this method.
            var scanPages = new Counter(CounterType.SCAN_TOTAL_PAGE_COUNT);
            scanPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanPages);
        }

        /// <summary>
        /// Makes twenty-three reads in order: seven under ...42.5.4.1.5 at indexes 1, 2, 3, 9, 10,
        /// 11 and 12, then sixteen under ...42.5.11.1.3 at indexes 1 to 16. Without a try/catch, an
        /// exception from any read or ToString propagates to the caller instead of producing an
        /// empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            var response = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            var response2 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            var response3 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString();
            var response4 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.9", _printerDevice).ToString();
            var response5 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.10", _printerDevice).ToString();
            var response9 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.11", _printerDevice).ToString();
            var response10 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.12", _printerDevice).ToString();
            var response11 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.1", _printerDevice).ToString();
            var response12 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.2", _printerDevice).ToString();
            var response13 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.3", _printerDevice).ToString();
            var response14 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.4", _printerDevice).ToString();
            var response15 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.5", _printerDevice).ToString();
            var response16 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.6", _printerDevice).ToString();
            var response17 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.7", _printerDevice).ToString();
            var response18 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.8", _printerDevice).ToString();
            var response19 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.9", _printerDevice).ToString();
            var response20 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.10", _printerDevice).ToString();
            var response21 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.11", _printerDevice).ToString();
            var response22 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.12", _printerDevice).ToString();
            var response23 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.13", _printerDevice).ToString();
            var response24 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.14", _printerDevice).ToString();
            var response25 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.15", _printerDevice).ToString();
            var response26 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.16", _printerDevice).ToString();


            // Joins the values with '¬ ', a mark followed by a space. The separator before
            // response5 (index 10) is '¬: ', so the result reads like 'r1¬ r2¬ r3¬ r9¬: r10¬ r11¬
            // ...'.
            return response + "¬ " + response2 + "¬ " + response3 + "¬ " + response4 + "¬: " + response5 + "¬ " + response9 + "¬ " + response10 + "¬ " + response11 + "¬ " + response12 + "¬ " + response13 + "¬ " + response14 + "¬ " + response15 + "¬ " + response16 + "¬ " + response17 + "¬ " + response18 + "¬ " + response19 + "¬ " + response20 + "¬ " + response21 + "¬ " + response22 + "¬ " + response23 + "¬ " + response24 + "¬ " + response25 + "¬ " + response26;
        }
        #endregion
    }
}
