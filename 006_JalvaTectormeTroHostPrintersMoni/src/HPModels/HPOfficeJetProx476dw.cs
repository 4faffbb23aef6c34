/*
 * Gathers counters and ink supplies for one printer, mainly from a product-usage XML document that
 * the constructor fetches once and keeps in xmlDoc. LoadCountersList records the SNMP general
 * counter, then per-subunit totals, A4-equivalent totals, duplex sheets, per-media-size counts and
 * scanned images. It skips every counter except duplex whose total is zero or below.
 * LoadSuppliesList creates one supply per ink consumable in the XML. It then fills part numbers by
 * pairing the n-th supply in the list with SNMP description position n.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Devices.SuppliesMonitoring;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Linq;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficeJetProx476dw : HPStatistics
    {
        /// <summary>
        /// Usage XML snapshot taken in the constructor and read by both load methods.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPOfficeJetProx476dw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");


            #region Total
            Counter countTemp = new Counter(CounterType.GeneralCounter);
            countTemp.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // A general counter of zero or below is not recorded.
            if (countTemp.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, countTemp);
            }
            #endregion Total

            #region Printer
            XmlNodeList printerSubUnitList = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr);
            foreach (XmlNode node in printerSubUnitList)
            {
                countTemp = new Counter(CounterType.TotalImpressions);
                countTemp.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                countTemp.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                // Color is derived as total minus mono. For example, 500 total and 350 mono give
                // 150 color.
                countTemp.Color = countTemp.Total - countTemp.Mono;
                if (countTemp.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, countTemp);
                }

                countTemp = new Counter(CounterType.TotalEquivalentImpressions);
                // Values are parsed with the invariant culture and truncated before the
                // subtraction, so 100.9 total and 40.6 mono become 100 and 40, giving 60 color.
                countTemp.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countTemp.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countTemp.Color = countTemp.Total - countTemp.Mono;
                if (countTemp.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, countTemp);
                }

                countTemp = new Counter(CounterType.DuplexImpressions);
                countTemp.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgr2).InnerText);
                // Duplex sheets are recorded even when the value is zero.
                Statistic.AddCounter(_printerDevice, countTemp);

                // This XPath starts with '/', so it is evaluated from the document root rather
                // than from node. Each PrinterSubunit iteration therefore visits the UsageByMedia
                // entries of all subunits.
                XmlNodeList usageByMedia = node.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr);
                foreach (XmlNode usageByMediaNode in usageByMedia)
                {
                    // Media size names are compared in lower case, and sizes not listed here are
                    // ignored. Each listed size produces its own counter type, with Color derived
                    // as total minus mono and a zero total skipped.
                    switch (usageByMediaNode.SelectSingleNode("dd:MediaSizeName", nsmgr2).InnerText.ToLower())
                    {
                        case "na_letter_8.5x11in":
                            countTemp = new Counter(CounterType.Letter);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                        case "na_legal_8.5x14in":
                            countTemp = new Counter(CounterType.Legal);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                        case "iso_a4_210x297mm":
                            countTemp = new Counter(CounterType.A4);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                        case "iso_a3_297x420mm":
                            countTemp = new Counter(CounterType.A3);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                        case "iso_a5_148x210mm":
                            countTemp = new Counter(CounterType.A5);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                        case "na_executive_7.25x10.5in":
                            countTemp = new Counter(CounterType.Executive);
                            countTemp.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            countTemp.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            countTemp.Color = countTemp.Total - countTemp.Mono;
                            if (countTemp.Total > 0)
                            {
                                Statistic.AddCounter(_printerDevice, countTemp);
                            }
                            break;
                    }
                }
            }
            #endregion Printer

            #region ScannerCounter
            // Each ScannerEngineSubunit contributes a scanned-image counter, recorded only when it
            // is positive.
            XmlNodeList scannerSubUnitList = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgr);
            foreach (XmlNode scannerSubUnull in scannerSubUnitList)
            {
                Counter coutTempScan = new Counter(CounterType.ScannerImpressions);
                coutTempScan.Total = Convert.ToInt32(scannerSubUnull.SelectSingleNode("dd:ScanImages", nsmgr2).InnerText);

                if (coutTempScan.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, coutTempScan);
                }
            }
            #endregion
        }

        public override void LoadSuppliesList()
        {
            // The same two prefixes as in LoadCountersList are registered again here, because each
            // method builds its own managers.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            #region Supply General Info


            XmlNodeList consumableSubUnitList = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsmgr);
            foreach (XmlNode node in consumableSubUnitList)
            {
                Supply supply = new Supply();
                // Only consumables whose type text contains the lowercase substring "ink" become
                // supplies. If any of the dd elements read below is missing, the InnerText access
                // throws.
                if (node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText.Contains("ink"))
                {
                    // Description joins the marker color and the type text with a space, so "Cyan"
                    // and "ink" give "Cyan ink". ColorantValue is the lower-case copy, "cyan ink".
                    supply.Description = node.SelectSingleNode("dd:MarkerColor", nsmgr2).InnerText + " " + node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText;
                    supply.ColorantValue = supply.Description.ToLower();
                    // MaxCapacity briefly holds the fill level so that Level can be derived from
                    // it below.
                    supply.MaxCapacity = Convert.ToInt32(node.SelectSingleNode("dd:SupplyFillLevel", nsmgr2).InnerText);
                    supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr2).InnerText);
                    supply.Type = SupplyType.Ink;
                    supply.Unit = 15;
                    supply.SerialNumber = node.SelectSingleNode("dd:SupplySerialNumber", nsmgr2).InnerText;
                    if ((supply.StatusRemain > 0) && (supply.MaxCapacity != 0))
                    {
                        // This is integer arithmetic: fill level 40 and 55 percent remaining give
                        // 2200 / 100 = 22. When the percentage is zero or below, or the fill level
                        // is zero, Level is not assigned.
                        var temp = ((supply.MaxCapacity * supply.StatusRemain) / 100);
                        if (temp.GetType().IsValueType)
                        {
                            supply.Level = (int)temp;
                        }
                        else
                        {
                            supply.Level = supply.StatusRemain;
                        }
                    }
                    // -2 replaces the fill level only after Level has been derived from it.
                    supply.MaxCapacity = -2;
                    Statistic.AddSupply(_printerDevice, supply);
                }
            }

            // cont is the 1-based SNMP position paired with each supply, in list order.
            int cont = 0;
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                cont++;
                String descTemp = (String)SnmpHelper.GetResponse(oIDDescriptionInitial + cont.ToString(), _printerDevice);
                {
                    try
                    {
                        // The last space-separated word of the SNMP description is taken as the
                        // part number when it is exactly six characters. Unlike the other model,
                        // no pattern test is applied. With no space in the description, Substring
                        // receives -1 and throws, which gives an empty part number.
                        int iniPosition = descTemp.LastIndexOf(" ");
                        int length = descTemp.Length - iniPosition;
                        String partNumberTemp = descTemp.Substring(iniPosition, length).Trim();
                        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                        if (partNumberTemp.Length == 6)
                        {
                            item.PartNumber = partNumberTemp;
                        }
                        else
                        {
                            item.PartNumber = "";
                        }
                    }
                    catch
                    {
                        item.PartNumber = "";
                    }
                }
            }
            #endregion Supply General Info
        }
    }
}
