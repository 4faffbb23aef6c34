/*
 * Collects page counters and supply information for one printer by combining SNMP queries with two
 * XML documents that are fetched from the device when the object is built. The constructor
 * downloads the product-usage and consumable-configuration documents once. LoadCountersList reads
 * the first document and the last pass of LoadSuppliesList reads the second, so both methods
 * depend on those fetches having produced documents. Supplies are gathered in passes over the
 * device's SuppliesList: a walk adds one entry per description row, and later passes fill
 * colorant, capacity, level, type and unit by row number. The remaining passes look up capacity by
 * part number, calculate status, read serial numbers over SNMP, and finally take serial numbers
 * from the XML, matched by type and colour.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Text.RegularExpressions;
using System.Xml;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPOfficeJetPro6970 : HPStatistics
    {
        /// <summary>
        /// Product-usage XML fetched in the constructor; LoadCountersList reads per-subunit
        /// impression and duplex counts from it.
        /// </summary>
        private XmlDocument xmlDoc;

        /// <summary>
        /// Consumable-configuration XML fetched in the constructor; only the last pass of
        /// LoadSuppliesList reads it, to attach serial numbers by colour.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPOfficeJetPro6970(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // One helper serves both fetches, with null as its second argument. Because the
            // documents are fetched here, later Load calls work on this snapshot rather than
            // fetching again.
            HPXmlHelper hPXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hPXmlHelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = hPXmlHelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            // Two managers share the document's name table. The first resolves the pudyn prefix
            // used in the subunit path and the second resolves the dd prefix used for the child
            // elements, so each query must use the manager that knows its prefix.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager xmlNamespaceManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            // Device-wide counter built from the OIDGeneral SNMP value; it is recorded only when
            // the value is above zero, so a reading of zero adds nothing.
            Counter counter = new Counter((CounterType)20);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            if (counter.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, counter);
            }
            // One set of counters is built per PrinterSubunit element. If a child element is
            // missing, SelectSingleNode returns null and the InnerText access throws; nothing here
            // catches it, so the method stops with only the counters added so far.
            foreach (XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
            {
                counter = new Counter((CounterType)1000);
                counter.Mono = Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager2).InnerText);
                counter.Color = Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", xmlNamespaceManager2).InnerText);
                // Total is built from the two parts rather than read from the XML, e.g. 1200 mono
                // and 300 color impressions give 1500.
                counter.Total = counter.Mono + counter.Color;
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, counter);
                }
                // The duplex counter is added without a zero check, unlike the two counters above.
                counter = new Counter((CounterType)12);
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        public override void LoadSuppliesList()
        {
            // Walks the description column from row 1 upward, and each non-empty description
            // becomes one supply. The walk ends at the first row whose query throws or whose
            // description is empty.
            int num = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    object response = SnmpHelper.GetResponse(oIDDescriptionInitial + num.ToString(), _printerDevice);
                    if (response is string)
                    {
                        supply.Description = response.ToString();
                        // Substitutes these characters in the returned text with ç and ã.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is OctetString)
                    {
                        if (response as OctetString != (OctetString)null)
                        {
                            // OctetString replies are turned into text by hexToString from the
                            // base class.
                            supply.Description = hexToString(response);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
                num++;
            }
            // Position i in SuppliesList is queried as table row i + 1, which matches the order in
            // which the walk above added the supplies. ClientControlID stores the description OID
            // for the same row, without the leading dot.
            string str = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply2 = _printerDevice.SuppliesList[i];
                supply2.ColorantIndex = SnmpHelper.GetResponseInt32(str + Convert.ToString(i + 1), _printerDevice);
                supply2.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }
            string str2 = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply supply3 = _printerDevice.SuppliesList[j];
                // With colorant index 0 the colour is taken from keywords in the description
                // (English words plus Spanish and Portuguese ones). Any other index is used to
                // read the colorant table row it names, and the same keywords are applied to that
                // value.
                if (supply3.ColorantIndex == 0)
                {
                    // The checks run in order and the first match wins, so a description
                    // containing both black and cyan becomes black; anything unmatched becomes
                    // NoApply.
                    if (supply3.Description.ToLower().IndexOf("black") > -1 || supply3.Description.ToLower().Contains("negro") || supply3.Description.ToLower().Contains("preto"))
                    {
                        supply3.ColorantValue = "black";
                    }
                    else if (supply3.Description.ToLower().IndexOf("cyan") > -1 || supply3.Description.ToLower().Contains("ciano"))
                    {
                        supply3.ColorantValue = "cyan";
                    }
                    else if (supply3.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply3.ColorantValue = "magenta";
                    }
                    else if (supply3.Description.ToLower().IndexOf("yellow") > -1 || supply3.Description.ToLower().Contains("amarillo") || supply3.Description.ToLower().Contains("amarelo"))
                    {
                        supply3.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply3.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    // If the colorant query throws, ColorantValue keeps whatever it held before
                    // and the loop moves on to the next supply.
                    try
                    {
                        supply3.ColorantValue = SnmpHelper.GetResponse(str2 + supply3.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (supply3.ColorantValue.ToLower().IndexOf("black") > -1 || supply3.ColorantValue.ToLower().Contains("negro") || supply3.ColorantValue.ToLower().Contains("preto"))
                        {
                            supply3.ColorantValue = "black";
                        }
                        else if (supply3.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply3.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supply3.ColorantValue = "cyan";
                        }
                        else if (supply3.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supply3.ColorantValue = "magenta";
                        }
                        else if (supply3.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply3.ColorantValue.ToLower().Contains("amarillo") || supply3.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supply3.ColorantValue = "yellow";
                        }
                        else
                        {
                            supply3.ColorantValue = "NoApply";
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Four columns are read per row: max capacity, level, type (cast to SupplyType) and
            // unit code.
            string str3 = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string str4 = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string str5 = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string str6 = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int k = 0; k < _printerDevice.SuppliesList.Count; k++)
            {
                Supply supply4 = _printerDevice.SuppliesList[k];
                supply4.MaxCapacity = SnmpHelper.GetResponseInt32(str3 + Convert.ToString(k + 1), _printerDevice);
                supply4.Type = (SupplyType)SnmpHelper.GetResponseInt32(str5 + Convert.ToString(k + 1), _printerDevice);
                supply4.Level = SnmpHelper.GetResponseInt32(str4 + Convert.ToString(k + 1), _printerDevice);
                supply4.Unit = SnmpHelper.GetResponseInt32(str6 + Convert.ToString(k + 1), _printerDevice);
            }
            foreach (Supply suppliesList in _printerDevice.SuppliesList)
            {
                try
                {
                    // Takes the text after the last space as a candidate part number. For example,
                    // "Black Cartridge CE255X" gives "CE255X": two non-space characters, three
                    // digits and one non-space character, six in all. A description with no space
                    // makes LastIndexOf return -1, Substring then throws, and the catch leaves
                    // PartNumber empty.
                    int num2 = suppliesList.Description.LastIndexOf(" ");
                    int count = suppliesList.Description.Length - num2;
                    string input = suppliesList.Description.Substring(num2, count).Trim();
                    Regex regex = new Regex("\\S\\S\\d\\d\\d\\S");
                    // The pattern is not anchored, so it is the length check of six that forces
                    // the whole token to be the match.
                    if (regex.IsMatch(input) && input.Length == 6)
                    {
                        suppliesList.PartNumber = input;
                    }
                    else
                    {
                        suppliesList.PartNumber = "";
                    }
                }
                catch
                {
                    suppliesList.PartNumber = "";
                }
                if (suppliesList.PartNumber.Length > 0)
                {
                    string partNumber;
                    // For known part numbers, this lower-cased lookup replaces the SNMP max
                    // capacity with a fixed figure, e.g. CE255X becomes 12000. Unknown part
                    // numbers keep the value read above.
                    switch ((partNumber = suppliesList.PartNumber.ToLower()))
                    {
                        case "c4127x":
                            suppliesList.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            suppliesList.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            suppliesList.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            suppliesList.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            suppliesList.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            suppliesList.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            suppliesList.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            suppliesList.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            suppliesList.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            suppliesList.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            suppliesList.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            suppliesList.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            suppliesList.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            suppliesList.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            suppliesList.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            suppliesList.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            suppliesList.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            suppliesList.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            suppliesList.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            suppliesList.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            suppliesList.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            suppliesList.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            suppliesList.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            suppliesList.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            suppliesList.MaxCapacity = 6500;
                            break;
                    }
                }
                // With unit code 19 the reported level is taken directly as StatusRemain. Any
                // other unit lets CalcStatusSupply derive it, after the capacity overrides above
                // have been applied.
                if (suppliesList.Unit == 19)
                {
                    suppliesList.StatusRemain = suppliesList.Level;
                }
                else
                {
                    suppliesList.CalcStatusSupply();
                }
            }
            // Serial numbers are first read per row over SNMP, and the XML pass below may
            // overwrite them.
            for (int l = 0; l < _printerDevice.SuppliesList.Count; l++)
            {
                _printerDevice.SuppliesList[l].SerialNumber = GetSerialNumberFromSupply(l + 1);
            }
            // Any exception in this pass, such as one from a missing element, is swallowed and
            // ends the pass; matches already applied are kept.
            try
            {
                XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                xmlNamespaceManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
                XmlNamespaceManager xmlNamespaceManager2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                xmlNamespaceManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
                foreach (XmlNode item in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", xmlNamespaceManager))
                {
                    Supply supply5 = new Supply();
                    // Each ConsumableInfo becomes a temporary Supply used only for matching, and
                    // its description is the consumable type text.
                    string text3 = (supply5.Description = item.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManager2).InnerText);
                    // Type is set only when the type text contains ink; otherwise the Supply keeps
                    // its default type.
                    if (text3.ToLower().Contains("ink"))
                    {
                        supply5.Type = SupplyType.Toner;
                    }
                    // Entries whose type mentions print get no serial number or colour here.
                    if (!text3.ToLower().Contains("print"))
                    {
                        supply5.SerialNumber = item.SelectSingleNode("dd:SerialNumber", xmlNamespaceManager2).InnerText;
                        string text4 = item.SelectSingleNode("dd:ConsumableIcon/dd:Label", xmlNamespaceManager2).InnerText.ToLower();
                        if (text4 != null)
                        {
                            // The icon label letters k, c, m and y map to colour names; any other
                            // label leaves the colour unset.
                            switch (text4)
                            {
                                case "k":
                                    supply5.ColorantValue = "Black";
                                    break;
                                case "c":
                                    supply5.ColorantValue = "Cyan";
                                    break;
                                case "m":
                                    supply5.ColorantValue = "Magenta";
                                    break;
                                case "y":
                                    supply5.ColorantValue = "Yellow";
                                    break;
                            }
                        }
                    }
                    foreach (Supply suppliesList2 in _printerDevice.SuppliesList)
                    {
                        // Matching uses equal Type and a case-insensitive colour name. Every SNMP
                        // supply with that type and colour receives the XML serial and has
                        // MaxCapacity set to -2, which replaces the capacity that was used for the
                        // status above.
                        if (suppliesList2.Type == supply5.Type && suppliesList2.ColorantValue.ToLower() == supply5.ColorantValue.ToLower())
                        {
                            suppliesList2.SerialNumber = supply5.SerialNumber;
                            suppliesList2.MaxCapacity = -2;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the serial number for the 1-based supply number and drops the first two characters
        /// of the reply text. Any exception, including one from a reply shorter than two
        /// characters, returns an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID + ".0", _printerDevice).ToString()
                    .Substring(2);
            }
            catch
            {
                return "";
            }
        }
    }
}
