/*
 * Fills the shared PrinterDevice given to the constructor with details, counters and supplies for
 * one HP monochrome duplex model, using SNMP reads. The capability flags are fixed values, not
 * queried. Counters load in three stages: HPDefaultModel first, then five counters read here from
 * fixed OIDs, then HPDuplexEngine, all working on the same PrinterDevice. For supplies, the base
 * class builds the list, and then the first cartridge gets its part number overwritten with a
 * value that GetPartNumber reads and parses.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetE50045 : HPStatistics
    {
        #region Constructors
        public HPLaserJetE50045(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion

        /// <summary>
        /// Reads two OIDs, converts each with hexToString, drops the first two characters of each
        /// and joins them with "¬", so the caller gets both parts in one string. Any exception
        /// gives an empty string, such as a failed read or a converted part shorter than two
        /// characters.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The flag setters below hard-code this model as mono and duplex, with no fax, copier or
        /// scanner.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// HPDefaultModel fills the generic counters before the model-specific ones, and
        /// HPDuplexEngine runs last. No read failure is caught in this method.
        /// </summary>
        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // Each counter below gets its Total from GetResponseInt32, and Color and Mono are set
            // to zero explicitly.
            Counter partsCounter = new Counter(CounterType.partsReplaced)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, partsCounter);

            Counter pagesCounter = new Counter(CounterType.Pages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, pagesCounter);

            Counter duplexCounter = new Counter(CounterType.dualPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, duplexCounter);

            Counter printedPagesCounter = new Counter(CounterType.PrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, printedPagesCounter);

            Counter pagesCounter2 = new Counter(CounterType.epcPrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, pagesCounter2);

            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            //Puxa os suppliesList
            base.LoadSuppliesList();

            // Because of the break, only the first Cartridge in the list gets a part number. Any
            // later cartridge keeps what the base class set.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Type.Equals(SupplyType.Cartridge))
                {
                    // The OID is fixed, so the value comes from the same supply row wherever the
                    // cartridge sits in the list.
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                    break;
                }
            }
        }

        /// <summary>
        /// Keeps the text after the last "hp" in the SNMP reply. For the reply "Toner HP 89A", the
        /// last "hp" is at index 6, so the substring is "HP 89A". Substring(3) then drops "HP" and
        /// the space after it, giving "89A".
        /// </summary>
        private string GetPartNumber(string oid)
        {
            String PartNumber;

            var response = SnmpHelper.GetResponse(oid, _printerDevice).ToString();

            // If the response has no "hp", the whole response is used as the part number.
            int indexHP = Math.Max(response.ToLower().LastIndexOf("hp"), 0);
            int lengthHP = response.Length - indexHP;

            PartNumber = response.Substring(indexHP, lengthHP).Trim();
            if (PartNumber.ToLower().Contains("hp"))
            {
                PartNumber = PartNumber.Substring(3);
            }

            return PartNumber;
        }

    }
}
