/*
 * Reads counters and ink supplies for one HP inkjet model from the product-usage and
 * consumable-config XML documents, both fetched once in the constructor and kept in fields.
 * LoadCountersList adds a Large counter, then A4-equivalent, impression and duplex counters for
 * each PrinterSubunit, with no per-media or scan counters. LoadSuppliesList builds ink cartridges
 * with levels from the usage document via SuppliesList, copies part numbers onto them from the
 * consumable-config document by type and colour, then replaces the device's supply list. GetSupply
 * builds a supply from SNMP queries instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficejetPro8600n911g : HPStatistics
    {
        /// <summary>
        /// Usage document: source of all counters and of the cartridge levels.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Config document: used only to find part numbers in LoadSuppliesList.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;

        /// <summary>
        /// The documents are loaded once here; both Load methods work on this snapshot.
        /// </summary>
        public HPOfficejetPro8600n911g(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = hpXmlHelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            // "pudyn:" paths must be queried with this manager and "dd:" paths with the dictionary
            // manager, or XPath reports an undeclared prefix.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager xmlNamespaceManagerDict = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManagerDict.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Added once after the loop: the last PonyExpressSubunit wins, and with none the
            // counter is still added with its initial values.
            Counter localCounter = new Counter(CounterType.Large);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PonyExpressSubunit", xmlNamespaceManager))
            {
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("pudyn:PECounter", xmlNamespaceManager).InnerText);
            }
            AddCounter(_printerDevice, localCounter);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
            {
                localCounter = new Counter(CounterType.PrintA4);
                // Invariant-culture double parsing accepts a dot decimal on any host locale; the
                // cast truncates, so "88.9" becomes 88.
                localCounter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                localCounter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                localCounter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                AddCounter(_printerDevice, localCounter);

                // None of these lookups is guarded, so a missing element makes InnerText throw and
                // ends LoadCountersList.
                localCounter = new Counter(CounterType.Impression);
                localCounter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                AddCounter(_printerDevice, localCounter);

                localCounter = new Counter(CounterType.Duplex);
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManagerDict).InnerText);
                AddCounter(_printerDevice, localCounter);
            }
        }

        /// <summary>
        /// SuppliesList supplies the entries. Each non-printhead ConsumableInfo then lends its
        /// ProductNumber to the first entry with equal Type and the same colour, compared in
        /// lowercase.
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            xmlNamespaceManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager xmlNamespaceManagerDict = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            xmlNamespaceManagerDict.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            List<Supply> list = this.SuppliesList();

            foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", xmlNamespaceManager))
            {
                Supply localSupply = new Supply();
                // Type becomes TonerCartridge only for text containing "ink"; other entries keep
                // the default Type and can match only entries with that Type.
                string localConsumableType = node.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManagerDict).InnerText;
                localSupply.Description = localConsumableType;

                if (localConsumableType.ToLower().Contains("ink"))
                {
                    localSupply.Type = SupplyType.TonerCartridge;
                }

                // Codes k, c, m and y become colour names in any letter case; anything else
                // becomes "NoApply".
                switch (node.SelectSingleNode("dd:ConsumableLabelCode", xmlNamespaceManagerDict).InnerText.ToLower())
                {
                    case "k":
                        localSupply.ColorantValue = "Black";
                        break;

                    case "c":
                        localSupply.ColorantValue = "Cyan";
                        break;

                    case "m":
                        localSupply.ColorantValue = "Magenta";
                        break;

                    case "y":
                        localSupply.ColorantValue = "Yellow";
                        break;

                    default:
                        localSupply.ColorantValue = "NoApply";
                        break;
                }

                // On a match the colour is rewritten in the capitalised form and the search stops,
                // so duplicates after the first are left unchanged.
                if (!localConsumableType.ToLower().Contains("printhead"))
                {
                    localSupply.PartNumber = node.SelectSingleNode("dd:ProductNumber", xmlNamespaceManagerDict).InnerText;

                    foreach (Supply supply in list)
                    {
                        if (localSupply.Type == supply.Type && localSupply.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            supply.PartNumber = localSupply.PartNumber;
                            supply.ColorantValue = localSupply.ColorantValue;
                            break;
                        }
                    }
                }
            }

            // The device's list is replaced by the ink entries from the usage document, with or
            // without part numbers.
            this._printerDevice.SuppliesList = list;
        }

        /// <summary>
        /// Only consumables whose type text contains lowercase "ink" become entries; the check is
        /// case-sensitive.
        /// </summary>
        List<Supply> SuppliesList()
        {
            List<Supply> list = new List<Supply>();

            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager xmlNamespaceManagerDict = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManagerDict.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            double nivel = 0;

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", xmlNamespaceManager))
            {
                Supply supply = new Supply();
                if (node.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManagerDict).InnerText.Contains("ink"))
                {
                    supply.Description = node.SelectSingleNode("dd:MarkerColor", xmlNamespaceManagerDict).InnerText + " " + node.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManagerDict).InnerText;
                    // If the description were "Magenta ink", it would become "magenta ink", then
                    // "magenta " and, after trimming, "magenta", which is the lowercase colour
                    // LoadSuppliesList compares with.
                    supply.ColorantValue = supply.Description.ToLower().Replace("ink", "").Trim();

                    supply.MaxCapacity = Convert.ToInt32(node.SelectSingleNode("dd:SupplyFillLevel", xmlNamespaceManagerDict).InnerText);
                    supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", xmlNamespaceManagerDict).InnerText);
                    supply.Type = SupplyType.TonerCartridge;
                    supply.Unit = 15;
                    supply.SerialNumber = node.SelectSingleNode("dd:SupplySerialNumber", xmlNamespaceManagerDict).InnerText;

                    // For example, fill level 80 and 25 percent remaining give Level 80 * 25 / 100
                    // = 20. With no remaining percentage or a zero fill level, Level keeps the new
                    // Supply's initial value.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        nivel = (supply.MaxCapacity * supply.StatusRemain) / 100;
                        if (nivel.GetType().IsValueType)
                            supply.Level = (int)nivel;
                        else
                            supply.Level = supply.StatusRemain;
                    }

                    // The fill level is needed only for the Level calculation above; each entry is
                    // returned with MaxCapacity -2.
                    supply.MaxCapacity = -2;
                    list.Add(supply);
                }
            }
            return list;
        }

        /// <summary>
        /// Each field is read by an SNMP GET on an OID ending in index; ClientControlID stores the
        /// description OID that was used.
        /// </summary>
        private Supply GetSupply(int index)
        {
            Supply supply = new Supply();
            supply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + index, this._printerDevice);
            supply.ColorantValue = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.12.1.1.4.1." + index, this._printerDevice).ToString();
            supply.Description = SnmpHelper.GetResponse(oIDDescriptionInitial + index, this._printerDevice).ToString();
            supply.ClientControlID = oIDDescriptionInitial + index;
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + index, this._printerDevice);
            supply.MaxCapacity = -2;
            supply.CalcStatusSupply();
            supply.PartNumber = string.Empty;
            supply.SerialNumber = string.Empty;
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + index, this._printerDevice);
            supply.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1." + index, this._printerDevice);
            try
            {
                // The last word of the description is the candidate; a description with no space
                // makes Substring throw, and the catch sets an empty part number.
                int posicao = supply.Description.LastIndexOf(" ");
                int tamanho = supply.Description.Length - posicao;
                string parteFinal = supply.Description.Substring(posicao, tamanho).Trim();

                System.Text.RegularExpressions.Regex regexPartNumber = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                // The length check plus the pattern accept exactly two non-space characters, three
                // digits and one non-space character, such as "AB123C".
                if (regexPartNumber.IsMatch(parteFinal) && parteFinal.Length == 6)
                {
                    supply.PartNumber = parteFinal;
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
