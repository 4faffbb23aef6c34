/*
 * Collects counters, supplies and the firmware version for one printer model, mostly from three
 * XML documents fetched once in the constructor and partly from reads through SnmpHelper.
 * LoadCountersList and LoadSuppliesList never call the base implementation, so each counter and
 * supply they produce is built here and passed to Statistic.AddCounter or Statistic.AddSupply.
 * LoadSuppliesList joins two documents. The consumable configuration gives identity and part
 * number, and SuppliesList reads remaining levels from the usage document, matched by type and
 * colour. Capability flags are fixed values, not device queries.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficejetPro8000EnterpriseA811A : HPStatistics
    {
        /// <summary>
        /// Usage document, feeding both the counters and the ink levels gathered in SuppliesList.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Product configuration document, read only by GetFirmwareVersion.
        /// </summary>
        XmlDocument xmlDocProductConfigDyn;
        /// <summary>
        /// Consumable configuration document, read only by LoadSuppliesList.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        public HPOfficejetPro8000EnterpriseA811A(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper hpWebService = new HPXmlHelper(_printerDevice, null);

            xmlDoc = hpWebService.GetProductUsageDyn();
            xmlDocProductConfigDyn = hpWebService.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = hpWebService.GetConsumableConfigDyn();
        }

        /// <summary>
        /// Capabilities are hard-coded for this model, with colour and duplex on and fax, scan and
        /// copier off, whatever the device itself reports.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            string firmwareVersion = string.Empty;
            // The absolute path crosses two schema namespaces: the root element is in one product
            // configuration namespace and ProductInformation in another, so both prefixes are
            // registered on this manager.
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsManager.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsManager.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsManager.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // When several Version nodes match, the last Revision wins. With none, the method
            // returns an empty string.
            foreach (XmlNode nodeInfo in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsManager))
            {
                firmwareVersion = nodeInfo.SelectSingleNode("dd:Revision", nsManager2).InnerText;
            }

            return firmwareVersion;
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter counter = null;
            counter = new Counter(CounterType.CounterTotalImpressions);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;

            // Clearing after the sum keeps only the total: 300 mono and 120 colour are stored as
            // Total 420 with both parts 0.
            counter.Mono = 0;
            counter.Color = 0;

            Statistic.AddCounter(_printerDevice, counter);

            //Counter Total Page Printed
            foreach (XmlNode nodeRootInfo in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsManager))
            {
                counter = new Counter(CounterType.PagesPrinted);
                counter.Total = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:TotalImpressions", nsManager2).InnerText);
                counter.Mono = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:MonochromeImpressions", nsManager2).InnerText);
                counter.Color = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:ColorImpressions", nsManager2).InnerText);
                // Subunit page counts are added only when the reported total is positive. Total,
                // Mono and Color are each read, not derived.
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }

                //Counter Total Page Printed A4
                counter = new Counter(CounterType.EquivalentImpressions);
                // Each A4 equivalent part is parsed with the invariant culture and truncated
                // before summing, so 10.6 mono and 5.7 colour give Mono 10, Color 5 and Total 15.
                // A zero total skips the counter.
                counter.Mono = (int)Convert.ToDouble(nodeRootInfo.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsManager2).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(nodeRootInfo.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsManager2).InnerText, CultureInfo.InvariantCulture);
                counter.Total = counter.Color + counter.Mono;
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }

            }

            //Counter Scan
            foreach (XmlNode nodeRootInfo in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsManager))
            {
                // One scan counter is added per scanner subunit, with only Total set and no
                // positivity check.
                Counter counterScan = new Counter(CounterType.Scans);
                counterScan.Total = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:ScanImages", nsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counterScan);
            }

            // Duplex counters come from HPDuplexEngine working on the same device. It runs after
            // the scan counters and before the per-media counters.
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            //Counter Total Print
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsManager))
            {
                foreach (XmlNode nodeUsageByMedia in (node as XmlNode).SelectNodes("pudyn:UsageByMedia", nsManager))
                {
                    // Media size names are lowercased before matching. Only letter and A4 sizes
                    // produce counters, and any other size is skipped without error.
                    switch (nodeUsageByMedia.SelectSingleNode("dd:MediaSizeName", nsManager2).InnerText.ToLower())
                    {
                        case "na_letter_8.5x11in":
                            counter = new Counter(CounterType.PagesPrintedLetter);
                            counter.Total = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:TotalImpressions", nsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", nsManager2).InnerText);
                            counter.Color = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:ColorImpressions", nsManager2).InnerText);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a4_210x297mm":
                            counter = new Counter(CounterType.PagesPrintedA4);
                            counter.Total = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:TotalImpressions", nsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", nsManager2).InnerText);
                            counter.Color = Convert.ToInt32(nodeUsageByMedia.SelectSingleNode("dd:ColorImpressions", nsManager2).InnerText);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }

            // The first EquivalentImpressions counter in the device list is copied under the
            // layout-specific type. The break limits this to one copy, and nothing is added when
            // the list holds no such counter.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type.Equals(CounterType.EquivalentImpressions))
                {
                    Counter counterEquivalentImpressions = new Counter(CounterType.A4EquivalentImpressionsLayout7) { Total = c.Total, Color = c.Color, Mono = c.Mono };
                    Statistic.AddCounter(_printerDevice, counterEquivalentImpressions);
                    break;
                }
            }

        }
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Levels are gathered first from the usage document and looked up below for each
            // consumable by type and colour.
            List<Supply> listSupplyCapacity = SuppliesList();

            foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsManager))
            {
                Supply supply = new Supply();
                string description = node.SelectSingleNode("dd:ConsumableTypeEnum", nsManager2).InnerText;
                supply.Description = description;
                if (description.ToLower().Contains("ink"))
                {
                    supply.Type = SupplyType.Ink;
                }

                // The label code decides the colour, and any code other than k, c, m or y gives
                // "NoApply".
                switch (node.SelectSingleNode("dd:ConsumableLabelCode", nsManager2).InnerText.ToLower())
                {
                    case "k":
                        supply.ColorantValue = "Black";
                        break;
                    case "c":
                        supply.ColorantValue = "Cyan";
                        break;
                    case "m":
                        supply.ColorantValue = "Magenta";
                        break;
                    case "y":
                        supply.ColorantValue = "Yellow";
                        break;
                    default:
                        supply.ColorantValue = "NoApply";
                        break;
                }

                // Printheads get their own type and take the part number from inside parentheses
                // when present. Everything after the first "(" is kept and each ")" is dropped, so
                // "X (AB12)" yields "AB12". StatusRemain is -3 when the life state text contains
                // "ok" and -2 otherwise.
                if (description.ToLower().Contains("printhead"))
                {
                    supply.Type = SupplyType.PrintHead;
                    string productValue = node.SelectSingleNode("dd:ProductNumber", nsManager2).InnerText;
                                   
                    if(productValue.Contains("("))
                    {
                        supply.PartNumber = productValue.Substring(productValue.IndexOf('(') + 1).Replace(")", "");
                    }
                    else
                    {
                        supply.PartNumber = productValue;
                    }

                    if (node.SelectSingleNode("dd:ConsumableLifeState/dd:ConsumableState", nsManager2).InnerText.ToLower().Contains("ok"))
                    {
                        supply.StatusRemain = -3;
                    }
                    else
                    {
                        supply.StatusRemain = -2;
                    }
                }
                else
                {
                    supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsManager2).InnerText;
                }

                // MaxCapacity is fixed at -2 for every supply added here.
                supply.MaxCapacity = -2;
                supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsManager2).InnerText;

                // SuppliesList holds only Ink entries, so only ink consumables can take a level
                // from it. The first entry with the same type and case-insensitively equal colour
                // supplies StatusRemain, and printheads keep the -3 or -2 set above.
                foreach (Supply s in listSupplyCapacity)
                {
                    if (supply.Type == s.Type && supply.ColorantValue.ToLower() == s.ColorantValue.ToLower())
                    {
                        supply.StatusRemain = s.StatusRemain;
                        break;
                    }
                }
                // Level mirrors the final StatusRemain, whether it came from the lookup or from
                // the printhead state.
                supply.Level = supply.StatusRemain;
                Statistic.AddSupply(_printerDevice, supply);
            }
        }

        /// <summary>
        /// Reads ink consumables from the usage document into temporary Supply objects that carry
        /// Type Ink, a colour key and StatusRemain for LoadSuppliesList to look up. The "ink" test
        /// on the type text is case-sensitive.
        /// </summary>
        List<Supply> SuppliesList()
        {
            List<Supply> listSupplyCapacity = new List<Supply>();

            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            double calcStatusRemain = 0;

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsManager))
            {
                var supply = new Supply();
                if (node.SelectSingleNode("dd:ConsumableTypeEnum", nsManager2).InnerText.Contains("ink"))
                {
                    supply.Description = node.SelectSingleNode("dd:MarkerColor", nsManager2).InnerText + " " + node.SelectSingleNode("dd:ConsumableTypeEnum", nsManager2).InnerText;
                    // The colour key is the description lowercased, with "ink" removed and
                    // trimmed. Marker colour "Cyan" with type "ink" gives "cyan ink" and then
                    // "cyan", which matches "Cyan" from the label codes case-insensitively.
                    supply.ColorantValue = supply.Description.ToLower().Replace("ink", "").Trim();
                    supply.MaxCapacity = Convert.ToInt32(node.SelectSingleNode("dd:SupplyFillLevel", nsManager2).InnerText);
                    supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsManager2).InnerText);
                    supply.Type = SupplyType.Ink;
                    supply.Unit = 15;
                    supply.SerialNumber = node.SelectSingleNode("dd:SupplySerialNumber", nsManager2).InnerText;

                    // MaxCapacity briefly holds the fill level so the percentage can be scaled in
                    // integer arithmetic: a fill level of 80 at 55 percent gives 4400 / 100 = 44.
                    // The step is skipped when the percentage is not positive or the fill level is
                    // 0, and MaxCapacity is reset to -2 afterwards either way.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        calcStatusRemain = supply.MaxCapacity * supply.StatusRemain / 100;
                        if (calcStatusRemain.GetType().IsValueType)
                        {
                            supply.Level = (int)calcStatusRemain;
                        }
                        else
                        {
                            supply.Level = supply.StatusRemain;
                        }

                    }

                    supply.MaxCapacity = -2;
                    listSupplyCapacity.Add(supply);
                }
            }

            return listSupplyCapacity;
        }

        /// <summary>
        /// Builds one supply from SNMP reads for a given index by appending the index to each table
        /// OID. The description OID with the index also becomes ClientControlID.
        /// </summary>
        Supply GetSupply(int index)
        {
            Supply supply = new Supply();
            supply.ColorantIndex = SnmpHelper.GetResponseInt32(string.Format(".1.3.6.1.2.1.43.11.1.1.3.1.{0}", index.ToString()), _printerDevice);
            supply.ColorantValue = SnmpHelper.GetResponse(string.Format(".1.3.6.1.2.1.43.12.1.1.4.1.{0}", index.ToString()), _printerDevice).ToString();
            supply.Description = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), _printerDevice).ToString();
            supply.ClientControlID = oIDDescriptionInitial + index.ToString();
            supply.Level = SnmpHelper.GetResponseInt32(string.Format(".1.3.6.1.2.1.43.11.1.1.9.1.{0}", index.ToString()), _printerDevice);
            supply.MaxCapacity = -2;
            // CalcStatusSupply runs once Level and MaxCapacity are set, and Type and Unit are
            // assigned only after it.
            supply.CalcStatusSupply();
            supply.PartNumber = string.Empty;
            supply.SerialNumber = string.Empty;
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(string.Format(".1.3.6.1.2.1.43.11.1.1.5.1.{0}", index.ToString()), _printerDevice);
            supply.Unit = SnmpHelper.GetResponseInt32(string.Format(".1.3.6.1.2.1.43.11.1.1.7.1.{0}", index.ToString()), _printerDevice);

            // The part number is the description's last space-separated word when that word is
            // exactly six characters: two non-space, three digits and one non-space, e.g.
            // "AB123C". With no space, LastIndexOf gives -1, Substring throws, and the catch
            // leaves the part number empty.
            try
            {
                int start = supply.Description.LastIndexOf(" ");
                int length = supply.Description.Length - start;
                string strValue = supply.Description.Substring(start, length).Trim();

                Regex regEx = new Regex(@"\S\S\d\d\d\S");
                if (regEx.IsMatch(strValue) && strValue.Length == 6)
                {
                    supply.PartNumber = strValue;
                }
                else
                {
                    supply.PartNumber = "";
                }
            }
            catch
            {
                supply.PartNumber = "";
            }

            return supply;
        }
    }
}
