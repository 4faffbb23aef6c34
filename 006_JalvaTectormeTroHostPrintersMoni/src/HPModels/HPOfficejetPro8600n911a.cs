/*
 * Collects page counters and ink supply data for one HP inkjet model from two XML documents the
 * printer serves, both fetched once when the object is built and kept in fields. LoadCountersList
 * walks the product-usage document. It adds a Large counter, then for each PrinterSubunit it adds
 * print, A4-equivalent, impression and duplex counters and one counter per recognised media size,
 * and finally a summed scan counter. LoadSuppliesList first builds ink cartridges with levels from
 * the same usage document through SuppliesList. It then copies part numbers onto them from the
 * consumable-config document by matching type and colour, and replaces the device's supply list.
 * GetSupply builds a supply from SNMP queries instead and takes a part number from the
 * description's last word.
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
    /// <summary>
    /// Both overrides read the _printerDevice that the constructor stores, and report results
    /// through AddCounter or by assigning the device's SuppliesList.
    /// </summary>
    class HPOfficejetPro8600n911a : HPStatistics
    {
        /// <summary>
        /// Product-usage document: the source of every counter and of the ink levels built in
        /// SuppliesList.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Consumable-config document: read only by LoadSuppliesList, to supply part numbers.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;

        /// <summary>
        /// Both documents are fetched here and nowhere else, so each later Load call reads this
        /// snapshot rather than querying the printer again.
        /// </summary>
        public HPOfficejetPro8600n911a(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = hpXmlHelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            // A prefix in an XPath query resolves only through the manager passed with that query.
            // That is why "pudyn:" paths go with this manager and "dd:" paths with the dictionary
            // manager; using the wrong one raises an XPathException for an undeclared prefix.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager xmlNamespaceManagerDict = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManagerDict.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
              
            // Created before the loop and added once after it. With several PonyExpressSubunit
            // nodes only the last PECounter value survives, and with none a Large counter holding
            // its initial values is still added.
            Counter localCounter = new Counter(CounterType.Large);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PonyExpressSubunit", xmlNamespaceManager))
            {
                // If an element is absent, SelectSingleNode returns null and reading InnerText
                // throws, which aborts the whole method. Every lookup outside the scan section
                // behaves this way.
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("pudyn:PECounter", xmlNamespaceManager).InnerText);
            }
            AddCounter(_printerDevice, localCounter);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
            {
                // The Print counter here and the Impression counter below are filled from the same
                // three elements, so both carry identical numbers.
                localCounter = new Counter(CounterType.Print);
                localCounter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                AddCounter(_printerDevice, localCounter);

                localCounter = new Counter(CounterType.PrintA4);
                // Parsed as a double with the invariant culture so a dot decimal parses on any
                // host locale, then truncated toward zero: "1234.7" becomes 1234.
                localCounter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                localCounter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                localCounter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlNamespaceManagerDict).InnerText, CultureInfo.InvariantCulture);
                AddCounter(_printerDevice, localCounter);

                localCounter = new Counter(CounterType.Impression);
                localCounter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManagerDict).InnerText);
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                AddCounter(_printerDevice, localCounter);

                localCounter = new Counter(CounterType.Duplex);
                localCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManagerDict).InnerText);
                AddCounter(_printerDevice, localCounter);

                string media = string.Empty;

                // The path starts with "/", so it is evaluated from the document root and visits
                // the UsageByMedia entries of every PrinterSubunit, not only those under node.
                foreach (XmlNode localNode in node.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", xmlNamespaceManager))
                {
                    // Lowercased so the case labels match regardless of the casing the printer
                    // sends; a size with no case label adds no counter.
                    media = localNode.SelectSingleNode("dd:MediaSizeName", xmlNamespaceManagerDict).InnerText.ToLower();
                    switch (media)
                    {
                        case "na_letter_8.5x11in":
                            localCounter = new Counter(CounterType.LetterMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            // Colour is derived rather than read: Total 120 and Mono 80 give Color
                            // 40. The same subtraction is used for every media size below.
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "na_legal_8.5x14in":
                            localCounter = new Counter(CounterType.LegalMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_a4_210x297mm":
                            localCounter = new Counter(CounterType.A4Media);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_a3_297x420mm":
                            localCounter = new Counter(CounterType.A3Media);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_a5_148x210mm":
                            localCounter = new Counter(CounterType.A5Media);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "na_executive_7.25x10.5in":
                            localCounter = new Counter(CounterType.ExecutiveMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "jis_b5_182x257mm":
                            // Both B5 and Hagaki map to OutrosMedia, so a device reporting both
                            // sizes gets two counters of that type.
                            localCounter = new Counter(CounterType.OutrosMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "jpn_hagaki_100x148mm":
                            localCounter = new Counter(CounterType.OutrosMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_a6_105x148mm":
                            localCounter = new Counter(CounterType.A6Media);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_c5_162x229mm":
                            localCounter = new Counter(CounterType.MediaC5);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "iso_c6_114x162mm":
                            localCounter = new Counter(CounterType.MediaC6);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;
                        case "custom":
                            localCounter = new Counter(CounterType.CustomMedia);
                            localCounter.Total = Convert.ToInt32(localNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Mono = Convert.ToInt32(localNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManagerDict).InnerText);
                            localCounter.Color = localCounter.Total - localCounter.Mono;
                            AddCounter(_printerDevice, localCounter);
                            break;

                    }
                }
            }

            // Each scan source sits in its own try, so a missing or non-numeric element only drops
            // that term: email 5, folder absent and host 3 give Total 8. The first read replaces
            // Total and the others add to it, so if the email read fails the sum starts from the
            // new Counter's initial value.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScanApplicationSubunit", xmlNamespaceManager))
            {
                Counter ScanCounter = new Counter(CounterType.Scan);
                try { ScanCounter.Total = Convert.ToInt32(node.SelectSingleNode("dd:ImagesSentToEmail", xmlNamespaceManagerDict).InnerText); }
                catch { }
                try {ScanCounter.Total += Convert.ToInt32(node.SelectSingleNode("dd:ImagesSentToFolder", xmlNamespaceManagerDict).InnerText); }
                catch { }
                try {ScanCounter.Total += Convert.ToInt32(node.SelectSingleNode("dd:ScanToHostImages", xmlNamespaceManagerDict).InnerText); }
                catch { }
                AddCounter(_printerDevice, ScanCounter);
            }
        }

        /// <summary>
        /// SuppliesList runs first and produces the entries. Each ConsumableInfo that is not a
        /// printhead then copies its ProductNumber onto the first entry whose Type and colour
        /// match, comparing colour without regard to case.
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
                // Description keeps the raw type text. Type is assigned only when that text
                // contains "ink"; otherwise the entry keeps the new Supply's default Type, which
                // then decides what it can match.
                string localConsumableType = node.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManagerDict).InnerText;
                localSupply.Description = localConsumableType;

                if (localConsumableType.ToLower().Contains("ink"))
                {
                    localSupply.Type = SupplyType.TonerCartridge;
                }

                // The label code is lowercased, so "K" and "k" both give Black; any code other
                // than k, c, m or y gets "NoApply".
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

                // Printheads never contribute part numbers. Colour is compared in lowercase, so
                // "Cyan" here matches "cyan" from SuppliesList, and the matched entry's colour is
                // then rewritten in the capitalised form.
                if (!localConsumableType.ToLower().Contains("printhead"))
                {
                    localSupply.PartNumber = node.SelectSingleNode("dd:ProductNumber", xmlNamespaceManagerDict).InnerText;

                    foreach (Supply supply in list)
                    {
                        if (localSupply.Type == supply.Type && localSupply.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            supply.PartNumber = localSupply.PartNumber;
                            supply.ColorantValue = localSupply.ColorantValue;
                            // Only the first matching entry is updated; later entries with the
                            // same type and colour keep whatever part number they had.
                            break;
                        }
                    }
                }
            }

            // Replaces rather than merges, so the device ends up with exactly the ink entries
            // built from the usage document, whether or not a part number was found for them.
            this._printerDevice.SuppliesList = list;
        }

        /// <summary>
        /// Returns one Supply per Consumable whose ConsumableTypeEnum contains lowercase "ink". The
        /// check is case-sensitive, unlike the lowercased check in LoadSuppliesList, and other
        /// consumables are skipped.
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
                    // If MarkerColor were "Cyan" and the type "ink", Description becomes "Cyan
                    // ink". That text is lowered to "cyan ink", stripped of "ink" and trimmed to
                    // "cyan", which is the form LoadSuppliesList compares against.
                    supply.ColorantValue = supply.Description.ToLower().Replace("ink", "").Trim();

                    supply.MaxCapacity = Convert.ToInt32(node.SelectSingleNode("dd:SupplyFillLevel", xmlNamespaceManagerDict).InnerText);
                    supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", xmlNamespaceManagerDict).InnerText);
                    supply.Type = SupplyType.TonerCartridge;
                    supply.Unit = 15;
                    supply.SerialNumber = node.SelectSingleNode("dd:SupplySerialNumber", xmlNamespaceManagerDict).InnerText;

                    // Level is scaled from the raw percentage and the fill level: MaxCapacity 50
                    // and StatusRemain 40 give 50 * 40 / 100 = 20. When the remaining percentage
                    // is zero or less, or the fill level is zero, Level is not assigned and keeps
                    // the new Supply's initial value.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        nivel = (supply.MaxCapacity * supply.StatusRemain) / 100;
                        if (nivel.GetType().IsValueType)
                            supply.Level = (int)nivel;
                        else
                            supply.Level = supply.StatusRemain;
                    }

                    // The fill level read above serves only the Level calculation; every returned
                    // entry carries -2 as MaxCapacity.
                    supply.MaxCapacity = -2;
                    list.Add(supply);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a supply for one SNMP table index. Each field comes from a GET on an OID ending
        /// in index, and ClientControlID records the description OID that was queried.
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
                // The part number candidate is the last space-separated word of the description.
                // With no space, LastIndexOf returns -1, Substring throws, and the catch leaves
                // PartNumber empty.
                int posicao = supply.Description.LastIndexOf(" ");
                int tamanho = supply.Description.Length - posicao;
                string parteFinal = supply.Description.Substring(posicao, tamanho).Trim();

                System.Text.RegularExpressions.Regex regexPartNumber = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                // The regex is unanchored, but the length check means the whole word must be two
                // non-space characters, three digits and one more non-space character: "AB123C"
                // passes, while "AB123CD" fails on length.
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
