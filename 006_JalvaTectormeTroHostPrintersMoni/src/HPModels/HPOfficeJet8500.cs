/*
 * Collects counters and supply records for one printer device from SNMP values and two XML
 * documents, product usage and consumable configuration, both fetched in the constructor.
 * LoadCountersList combines SNMP totals with printer and scanner subunit values from the usage
 * document. LoadSuppliesList walks the consumable configuration entries. It fills each entry's
 * remaining level by matching it, on supply type and colour name, against the ink list that
 * SuppliesList builds from the usage document. GetSupply reads one supply row over SNMP by its
 * index.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using System.Xml;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJet8500 : HPStatistics
    {
        /// <summary>
        /// Product-usage document, read by LoadCountersList and by SuppliesList.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Consumable-configuration document, the source of the supply entries in LoadSuppliesList.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;


        /// <summary>
        /// Both documents are fetched here, once. The helper is given no trace writer.
        /// </summary>
        public HPOfficeJet8500(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper hpXmlhelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpXmlhelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = hpXmlhelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);
            ns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager ns2 = new XmlNamespaceManager(xmlDoc.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter counter = null;

            // Total pages is the sum of two SNMP values. Mono and Color are then reset to 0 so
            // only the Total is reported, e.g. 700 + 300 is reported as Total 1000 with zero
            // parts.
            counter = new Counter(CounterType.totalpages_counter);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            counter.Mono = 0;
            counter.Color = 0;
            Statistic.AddCounter(this._printerDevice, counter);

            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", ns))
            {
                counter = new Counter(CounterType.totalpillssheet_counter);
                counter.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:TotalImpressions", ns2).InnerText);
                counter.Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText);
                counter.Color = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ColorImpressions", ns2).InnerText);
                // A counter from a printer subunit is added only when its Total is positive, so a
                // zero total reports nothing for that type.
                if (counter.Total > 0)
                    Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.totalimpressions_counter);
                // A4-equivalent values are parsed with the invariant culture and truncated to int,
                // e.g. "512.9" becomes 512.
                counter.Total = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                if (counter.Total > 0)
                    Statistic.AddCounter(_printerDevice, counter);
            }

            // Each scanner engine subunit adds its ScanImages value as a total scan counter.
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", ns))
            {
                Counter counterScan = new Counter(CounterType.totalscan_counter);
                counterScan.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ScanImages", ns2).InnerText);
                Statistic.AddCounter(_printerDevice, counterScan);
            }


            // The duplex count comes from SNMP, not from the XML, and is added even when it is
            // zero.
            counter = new Counter(CounterType.duplex_counter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Builds one Supply per ConsumableInfo entry. Type is Ink when the lower-cased type text
        /// contains "ink" and Cartridge when it contains "printhead"; if both match, the later
        /// printhead check wins. The remaining level then comes from the SuppliesList entry with
        /// the same type and colour name, ignoring case. That list holds only Ink items, so a
        /// printhead keeps the state-based value set below.
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            ns.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            XmlNamespaceManager ns2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            List<Supply> suppliesList = this.SuppliesList();

            foreach (XmlNode xmlNode in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", ns))
            {
                Supply item = new Supply();

                string cConsumable = xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", ns2).InnerText;

                item.Description = cConsumable;
                if (cConsumable.ToLower().Contains("ink"))
                {
                    item.Type = SupplyType.Ink;
                }

                // The label code maps to a colour name that lines up with the trimmed colours
                // SuppliesList derives. For example, code "K" gives "Black", which equals "black"
                // once both are lower-cased. Any other code gives "NoApply".
                switch (xmlNode.SelectSingleNode("dd:ConsumableLabelCode", ns2).InnerText.ToLower())
                {
                    case "k":
                        item.ColorantValue = "Black";
                        break;
                    case "c":
                        item.ColorantValue = "Cyan";
                        break;
                    case "m":
                        item.ColorantValue = "Magenta";
                        break;
                    case "y":
                        item.ColorantValue = "Yellow";
                        break;
                    default:
                        item.ColorantValue = "NoApply";
                        break;
                }

                if (cConsumable.ToLower().Contains("printhead"))
                {
                    item.Type = SupplyType.Cartridge;
                    string productNumber = xmlNode.SelectSingleNode("dd:ProductNumber", ns2).InnerText;
                    // The part number is the text after the first '(' with every ')' removed, e.g.
                    // "X (Y)" gives "Y". Without a parenthesis, the whole product number is used.
                    if (productNumber.Contains("("))
                    {
                        item.PartNumber = productNumber.Substring(productNumber.IndexOf('(') + 1).Replace(")", "");
                    }
                    else
                    {
                        item.PartNumber = productNumber;
                    }
                    // A life state containing "ok" sets StatusRemain to -3; any other state sets
                    // it to -2.
                    if (xmlNode.SelectSingleNode("dd:ConsumableLifeState/dd:ConsumableState", ns2).InnerText.ToLower().Contains("ok"))
                    {
                        item.StatusRemain = -3;
                    }
                    else
                    {
                        item.StatusRemain = -2;
                    }
                }
                else
                {
                    item.PartNumber = xmlNode.SelectSingleNode("dd:ProductNumber", ns2).InnerText;
                }
                item.MaxCapacity = -2;
                item.SerialNumber = xmlNode.SelectSingleNode("dd:SerialNumber", ns2).InnerText;

                // The first matching ink entry supplies StatusRemain. With no match, the value set
                // above, or the Supply's initial value, is kept, and Level copies it below.
                foreach (Supply itemInSuppliesList in suppliesList)
                {
                    if (item.Type == itemInSuppliesList.Type && item.ColorantValue.ToLower() == itemInSuppliesList.ColorantValue.ToLower())
                    {
                        item.StatusRemain = itemInSuppliesList.StatusRemain;
                        break;
                    }
                }
                item.Level = item.StatusRemain;

                Statistic.AddSupply(_printerDevice, item);
            }
        }

        /// <summary>
        /// Returns the ink consumables of the usage document, with their raw remaining percentage
        /// in StatusRemain, for matching in LoadSuppliesList. Colour names here are trimmed, so
        /// "Black ink" becomes "black" and compares equal to the label-derived name.
        /// </summary>
        List<Supply> SuppliesList()
        {
            List<Supply> list = new List<Supply>();
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager xmlnsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            double levelCalc = 0;
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", xmlnsManager))
            {
                Supply item = new Supply();
                if (xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlnsManager2).InnerText.Contains("ink"))
                {
                    item.Description = xmlNode.SelectSingleNode("dd:MarkerColor", xmlnsManager2).InnerText + " " + xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlnsManager2).InnerText;

                    item.ColorantValue = item.Description.ToLower().Replace("ink", "").Trim();

                    item.MaxCapacity = Convert.ToInt32(xmlNode.SelectSingleNode("dd:SupplyFillLevel", xmlnsManager2).InnerText);

                    item.StatusRemain = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", xmlnsManager2).InnerText);

                    item.Type = SupplyType.Ink;
                    item.Unit = 15;
                    item.SerialNumber = xmlNode.SelectSingleNode("dd:SupplySerialNumber", xmlnsManager2).InnerText;

                    // Level is the fill level scaled by the percentage in integer arithmetic, e.g.
                    // 80 and 55 give 44. LoadSuppliesList reads only Type, ColorantValue and
                    // StatusRemain from these items, not Level.
                    if (item.StatusRemain > 0 && item.MaxCapacity != 0)
                    {
                        levelCalc = (item.MaxCapacity * item.StatusRemain) / 100;

                        if (levelCalc.GetType().IsValueType)
                            item.Level = (int)levelCalc;
                        else
                            item.Level = item.StatusRemain;
                    }
                    item.MaxCapacity = -2;

                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a Supply from the SNMP rows at the given index. The description OID is the
        /// inherited oIDDescriptionInitial prefix plus the index, and that same OID is stored as
        /// ClientControlID.
        /// </summary>
        Supply GetSupply(int index)
        {
            Supply item = new Supply();
            item.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + index.ToString(), _printerDevice);
            item.ColorantValue = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.12.1.1.4.1." + index.ToString(), _printerDevice).ToString();
            item.Description = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), _printerDevice).ToString();
            item.ClientControlID = oIDDescriptionInitial + index.ToString();
            item.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + index.ToString(), _printerDevice);
            item.MaxCapacity = -2;
            // CalcStatusSupply is called only after Level and MaxCapacity hold their values.
            item.CalcStatusSupply();
            item.PartNumber = string.Empty;
            item.SerialNumber = string.Empty;
            // Type and Unit are the integers read over SNMP, with Type cast directly to
            // SupplyType.
            item.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + index.ToString(), _printerDevice);
            item.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1." + index.ToString(), _printerDevice);
            // The part number is the last space-separated word of the description. It is kept only
            // when it is six characters: two non-spaces, three digits, one non-space, e.g. "Black
            // AB123C" gives "AB123C". With no space, LastIndexOf returns -1, Substring throws, and
            // the catch leaves the part number empty.
            try
            {
                int i = item.Description.LastIndexOf(" ");
                int j = item.Description.Length - i;
                string partNumber = item.Description.Substring(i, j).Trim();

                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                if (r.IsMatch(partNumber) && partNumber.Length == 6)
                    item.PartNumber = partNumber;
                else
                    item.PartNumber = "";
            }
            catch
            {
                item.PartNumber = "";
            }
            return item;
        }
    }
}
