/*
 * Fills a shared PrinterDevice for one HP monochrome model with copy, fax, scan and duplex, using
 * fixed flags and SNMP reads. For supplies, the base class builds the list, and then Portuguese
 * description phrases are matched to fixed rows of one OID column. Each matched row's part number
 * is read with GetPartNumber, and some supplies are retyped. Counter loading starts from
 * HPDefaultModel, removes one counter chosen by its numeric type, and adds eight counters read
 * from fixed OIDs. Unlike the E50045 and E60065 classes, this one never calls HPDuplexEngine.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetFlowMFPE72525 : HPStatistics
    {
        #region Constructors
        public HPLaserJetFlowMFPE72525(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion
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
        /// Each of the two firmware parts is converted by hexToString and stripped of its first two
        /// characters, then the parts are joined with "¬". Any exception returns an empty string.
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


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The checks are separate ifs, so a supply that matches several phrases ends with the
            // part number and type of the last match. Each GetPartNumber call makes its own SNMP
            // request.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Description.ToLower().Contains("cartucho preto"))
                {
                    // Each phrase is tied to a fixed row index of the same OID column (1, 2, 3, 4,
                    // 6, 7, 8, 12, 13 or 14), not to the supply's position in the list.
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }

                if (sup.Description.ToLower().Contains("tambor preto"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.2");
                }

                if (sup.Description.ToLower().Contains("revelador preto"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.3");
                }

                // Transfer rollers, the toner collection unit and the two roller kinds get a new
                // type along with their part number.
                if (sup.Description.ToLower().Contains("transferir roletes"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.4");
                    sup.Type = SupplyType.TransferRollers;
                }

                if (sup.Description.ToLower().Contains("unid col toner"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.6");
                    sup.Type = SupplyType.WASTE_TONER_BOTTLE;
                }

                if (sup.Description.ToLower().Contains("rolete coletor"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.7");
                    sup.Type = SupplyType.Cleaner;
                }

                if (sup.Description.ToLower().Contains("rolete separador"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.8");
                    sup.Type = SupplyType.Cleaner;
                }

                // The tray kits only get a part number; their type stays as the base class set it.
                if (sup.Description.ToLower().Contains("kit de roletes da bandeja 1"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.12");
                }

                if (sup.Description.ToLower().Contains("kit do cilindro da bandeja 2"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.13");
                }

                if (sup.Description.ToLower().Contains("kit de roletes da bandeja 3"))
                {
                    sup.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.14");
                }

                // The fuser kit is only retyped, and no part number is read for it.
                if (sup.Description.ToLower().Contains("kit do fusor"))
                {
                    sup.Type = SupplyType.FuserKit;
                }

                // Every Developer supply gets the colorant "Black", whether or not it matched a
                // phrase above.
                if (sup.Type == SupplyType.Developer)
                {
                    sup.ColorantValue = "Black";
                }
            }
        }

        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // Walks a copy so that Remove can run inside the loop. Only the first counter whose
            // type casts to 2384 is removed, and if there is none the list is unchanged.
            foreach (var item in _printerDevice.CountersList.ToList())
            {
                if ((int)item.Type == 2384)
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            // The counters below set only Total.
            Counter partsCounter = new Counter(CounterType.partsReplaced)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, partsCounter);

            Counter pagesCounter = new Counter(CounterType.Pages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, pagesCounter);

            Counter copiedPagesCounter = new Counter(CounterType.CopiedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.11.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, copiedPagesCounter);

            // The names are crossed here: printedPagesCounter holds dualPages and duplexCounter
            // holds PrintedPages. The CounterType passed in is what gets stored.
            Counter printedPagesCounter = new Counter(CounterType.dualPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, printedPagesCounter);

            Counter duplexCounter = new Counter(CounterType.PrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, duplexCounter);

            Counter sendedPagesCounter = new Counter(CounterType.pagesSended)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, sendedPagesCounter);

            Counter pagesCounter2 = new Counter(CounterType.epcPrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, pagesCounter2);

            // dualSheets is read from its own OID and added after the page counters.
            Counter pagesCounter3 = new Counter(CounterType.dualSheets)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.258.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, pagesCounter3);
        }

        /// <summary>
        /// Keeps the text after the last "hp" in the reply, minus the "hp" and one more character.
        /// A reply of "Drum HP 57A" gives "HP 57A" and then "57A".
        /// </summary>
        private string GetPartNumber(string oid)
        {
            String partNumber;

            var res = SnmpHelper.GetResponse(oid, _printerDevice).ToString();

            // If the response lacks "hp", the whole response is used as the part number.
            int indexHP = Math.Max(res.ToLower().LastIndexOf("hp"), 0);
            int lengthHP = res.Length - indexHP;

            partNumber = res.Substring(indexHP, lengthHP).Trim();
            if (partNumber.ToLower().Contains("hp"))
            {
                partNumber = partNumber.Substring(3);
            }

            return partNumber;
        }
    }
}
