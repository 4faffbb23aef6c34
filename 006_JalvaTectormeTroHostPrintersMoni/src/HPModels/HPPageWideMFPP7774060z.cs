/*
 * Collects statistics for one HP printer model by combining three of the device's XML documents
 * with SNMP reads. The constructor loads the XML documents once, and later calls parse these
 * stored copies: firmware from the product configuration, counters from product usage, and supply
 * identity from consumable configuration. LoadCountersList first runs the base and
 * HPAccentCountersRule counter loading, then prunes that list and adds counters from the usage
 * XML. LoadSuppliesList builds the supply list from consecutive SNMP indexes and fills it in
 * several passes that rely on list position i matching SNMP index i+1. It then overlays matching
 * entries from the consumable XML.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Model-specific statistics reader; every result is written into the CountersList and
    /// SuppliesList of the PrinterDevice passed to the constructor.
    /// </summary>
    class HPPageWideMFPP7774060z : HPStatistics
    {
        /// <summary>
        /// Product usage XML, parsed by LoadCountersList for the printer and scanner subunit
        /// counters.
        /// </summary>
        private XmlDocument xmlDoc;
        private XmlDocument xmlDocProductConfigDyn;
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPPageWideMFPP7774060z(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // All three documents are read here and kept in fields, so later methods parse the
            // state captured when the object was constructed.
            HPXmlHelper helper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = helper.GetProductUsageDyn();
            xmlDocProductConfigDyn = helper.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = helper.GetConsumableConfigDyn();
        }

        public override string GetFirmwareVersion()
        {
            string firmwareVersion = string.Empty;
            XmlNamespaceManager xmlManagerProductInformation = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            xmlManagerProductInformation.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            xmlManagerProductInformation.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            xmlManagerProductInformation.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNamespaceManager xmlManagerProductInformationVersion = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            xmlManagerProductInformationVersion.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Each matching Version node overwrites firmwareVersion, so the last Revision in
            // document order is returned; with no match the result stays the empty string.
            foreach (XmlNode xmlNode in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", xmlManagerProductInformation))
            {
                firmwareVersion = xmlNode.SelectSingleNode("dd:Revision", xmlManagerProductInformationVersion).InnerText;
            }

            return firmwareVersion;
            
        }


        public override void LoadCountersList()
        {
            // Order matters: the base rules and the accent rule populate CountersList first, and
            // the loop below edits what they produced.
            base.LoadCountersList();
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
            // Iterates over a copy so that removing counters from the device list does not
            // invalidate the enumerator.
            List<Counter> counterList = new List<Counter>(_printerDevice.CountersList);
            foreach (Counter counter in counterList)
            {
                if (counter.Type == CounterType.A3Mono_Total)
                {
                    counter.Mono = counter.Color = 0;
                }

                // Duplex_Total and Scan_Total are re-created from the XML below, so removing them
                // here keeps only the XML values; the other removed types are not re-added.
                if (counter.Type == CounterType.Impressions_A3_Mono || counter.Type == CounterType.Impressions_A4_Total || counter.Type == CounterType.ImpressionsA3_Total || counter.Type == CounterType.Duplex_Total || counter.Type == CounterType.Scan_Total)
                    _printerDevice.CountersList.Remove(counter);
               
            }
            
            // Any failure, such as a missing element whose InnerText is read on null, abandons the
            // rest of the parsing; counters already added before the failure remain in the list.
            try
            {

                XmlNamespaceManager xmlManager = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

                // Manager para o Response XML.
                XmlNamespaceManager xmlManagerProductSubunit = new XmlNamespaceManager(xmlDoc.NameTable);
                xmlManagerProductSubunit.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                // Printer Counter ====================================================================
                foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlManager))
                {
                    //Printer Mono e Color
                    Counter counter = new Counter(CounterType.Mono_Color_Total);
                    counter.Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlManagerProductSubunit).InnerText);
                    counter.Color = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ColorImpressions", xmlManagerProductSubunit).InnerText);
                    // Total is derived rather than read, e.g. 1200 mono plus 300 color gives 1500.
                    counter.Total = (counter.Mono + counter.Color);
                    Statistic.AddCounter(_printerDevice, counter);
                    
                    // Impressão A4 e Duplex
                    counter = new Counter(CounterType.Printed_A4_Total);
                    // A4-equivalent values may be fractional, so they are parsed as double with
                    // the invariant culture (dot as separator) and truncated, e.g. "1523.7"
                    // becomes 1523.
                    counter.Total = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlManagerProductSubunit).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                    counter.Mono = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlManagerProductSubunit).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                    counter.Color = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlManagerProductSubunit).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                    Statistic.AddCounter(_printerDevice, counter);

                    counter = new Counter(CounterType.Duplex_Total);
                    counter.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:DuplexSheets", xmlManagerProductSubunit).InnerText);
                    Statistic.AddCounter(_printerDevice, counter);
                }

                // Scanner Counter  ===================================================================
                
                foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", xmlManager))
                {
                    // One Scan_Total counter is added for each ScannerEngineSubunit node found.
                    Counter counter = new Counter(CounterType.Scan_Total);
                    counter.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ScanImages", xmlManagerProductSubunit).InnerText);
                    Statistic.AddCounter(_printerDevice, counter);
                }
                
            }
            catch (Exception)
            {
                //Erro ao carregar Printer Counter
            }

        }


        public override void LoadSuppliesList()
        {
            // The list is rebuilt from scratch on every call, so supplies from a previous call are
            // discarded.
            _printerDevice.SuppliesList = new List<Supply>();
            int index = 1;
            // Walks SNMP indexes 1, 2, 3… and stops at the first index whose read throws or yields
            // an empty description; e.g. if index 5 fails, supplies 1 to 4 are kept in index
            // order, which the later passes depend on.
            for (; ; )
            {
                Supply s = new Supply();
                try
                {
                    object sr = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), _printerDevice);
                    if (sr is String)
                    {
                        s.Description = sr.ToString();
                        // Known mis-rendered characters in the description are remapped; the
                        // OctetString branch applies the same replacements.
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    //is it SnmpJalvaTec.SnmpV3.OctetString?
                    else if (sr is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString withError = sr as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString;
                        if (withError != null)
                        {
                            // An OctetString response is turned into text with hexToString instead
                            // of ToString.
                            s.Description = hexToString(sr);
                        }
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                if (s.Description.Length == 0)
                {
                    break;
                }
                //Adiciona na lista Patrimonio de suprimento
                Statistic.AddSupply(_printerDevice, s);
                index = index + 1;
            }

            // Reads by position i+1, which matches the SNMP index of SuppliesList[i] because the
            // first loop appended in index order starting at 1.
            string oIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.ColorantIndex = SnmpHelper.GetResponseInt32(oIDColorantIndex + Convert.ToString(i + 1), _printerDevice);

                // Stores the OID of this supply's row in another column of the same table, without
                // a leading dot, so the value can be queried later per supply.
                s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            string colorantStr = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];

                // With no colorant index, the color is guessed from words in the description, e.g.
                // "Black Cartridge" becomes "black"; text with none of the listed words becomes
                // "NoApply".
                if (s.ColorantIndex == 0)
                {
                    if (s.Description.ToLower().IndexOf("black") > -1 || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("preto"))
                    {
                        s.ColorantValue = "black";
                    }
                    else if (s.Description.ToLower().IndexOf("cyan") > -1 || s.Description.ToLower().Contains("ciano"))
                    {
                        s.ColorantValue = "cyan";
                    }
                    else if (s.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        s.ColorantValue = "magenta";
                    }
                    else if (s.Description.ToLower().IndexOf("yellow") > -1 || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo"))
                    {
                        s.ColorantValue = "yellow";
                    }
                    else
                    {
                        s.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // A nonzero colorant index points into a second table, whose text is
                        // normalized to the same four lowercase names or "NoApply"; if the read
                        // fails, ColorantValue keeps its previous value.
                        s.ColorantValue = SnmpHelper.GetResponse(colorantStr + s.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (s.ColorantValue.ToLower().IndexOf("black") > -1 || s.ColorantValue.ToLower().Contains("negro") || s.ColorantValue.ToLower().Contains("preto"))
                        {
                            s.ColorantValue = "black";
                        }
                        else if (s.ColorantValue.ToLower().IndexOf("cyan") > -1 || s.ColorantValue.ToLower().Contains("ciano"))
                        {
                            s.ColorantValue = "cyan";
                        }
                        else if (s.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            s.ColorantValue = "magenta";
                        }
                        else if (s.ColorantValue.ToLower().IndexOf("yellow") > -1 || s.ColorantValue.ToLower().Contains("amarillo") || s.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            s.ColorantValue = "yellow";
                        }
                        else
                        {
                            s.ColorantValue = "NoApply";
                        }

                    }
                    catch
                    {
                    }
                }

            }


            // Capacity, type, level and unit are read for every supply from the same table rows,
            // again addressed by position i+1.
            string oIDMaxSupply = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oIDLevelSupply = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxSupply + Convert.ToString(i + 1), _printerDevice);
                // The raw integer from SNMP is cast straight to SupplyType, so the enum values
                // must follow the device's type codes.
                s.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDType + Convert.ToString(i + 1), _printerDevice);
                s.Level = SnmpHelper.GetResponseInt32(oIDLevelSupply + Convert.ToString(i + 1), _printerDevice);
                s.Unit = SnmpHelper.GetResponseInt32(oIDUnit + Convert.ToString(i + 1), _printerDevice);
            }

            int vpos;
            int vlen;
            string partnumber;

            foreach (Supply item in this._printerDevice.SuppliesList)
            {

                try
                {
                    //partnumber
                    vpos = item.Description.LastIndexOf(" ");
                    vlen = item.Description.Length;
                    vlen = vlen - vpos;
                    // The part number candidate is the text after the last space; with no space
                    // LastIndexOf gives -1, Substring throws, and the catch leaves PartNumber
                    // empty.
                    partnumber = item.Description.Substring(vpos, vlen).Trim();
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    // IsMatch finds the pattern anywhere, so the length check forces the whole
                    // token to be exactly it: "CE255X" is accepted, "CE255XL" (seven characters)
                    // is rejected.
                    if (reg.IsMatch(partnumber) & partnumber.Length == 6)
                    { item.PartNumber = partnumber; }
                    else
                    { item.PartNumber = ""; }
                }
                catch
                {
                    item.PartNumber = "";
                }

                if (item.PartNumber.Length > 0)
                {
                    // Known part numbers override the capacity read by SNMP, e.g. "CE255X" is
                    // lowercased to "ce255x" and gets 12000; unknown numbers keep the SNMP value.
                    switch (item.PartNumber.ToLower())
                    {
                        case "c4127x": item.MaxCapacity = 10000; break;
                        case "q1338a": item.MaxCapacity = 12000; break;
                        case "c8061x": item.MaxCapacity = 10000; break;
                        case "c8061a": item.MaxCapacity = 6000; break;
                        case "c7115a": item.MaxCapacity = 2500; break;
                        case "q2612a": item.MaxCapacity = 2000; break;
                        case "c4092a": item.MaxCapacity = 2500; break;
                        case "q2624a": item.MaxCapacity = 2500; break;
                        case "q5949a": item.MaxCapacity = 2500; break;
                        case "c7115x": item.MaxCapacity = 3500; break;
                        case "q2613a": item.MaxCapacity = 2500; break;
                        case "q2613x": item.MaxCapacity = 4000; break;
                        case "q5949x": item.MaxCapacity = 6000; break;
                        case "q7553a": item.MaxCapacity = 3000; break;
                        case "q7553x": item.MaxCapacity = 7000; break;
                        case "c4096a": item.MaxCapacity = 5000; break;
                        case "q2610a": item.MaxCapacity = 6000; break;
                        case "q6511a": item.MaxCapacity = 6000; break;
                        case "q6511x": item.MaxCapacity = 12000; break;
                        case "q7551a": item.MaxCapacity = 6500; break;
                        case "q7551x": item.MaxCapacity = 13000; break;
                        case "c3906a": item.MaxCapacity = 2500; break;
                        case "ce255a": item.MaxCapacity = 6000; break;
                        case "ce255x": item.MaxCapacity = 12000; break;
                        case "cc530a": item.MaxCapacity = 3500; break;
                        case "cc531a": item.MaxCapacity = 2800; break;
                        case "cc532a": item.MaxCapacity = 2800; break;
                        case "cc533a": item.MaxCapacity = 2800; break;
                        case "ce505a": item.MaxCapacity = 2300; break;
                        case "ce505x": item.MaxCapacity = 6500; break;                        
                        default: break;
                    }
                }

                // When the unit code is 19 the reported level is taken directly as the remaining
                // status; any other unit lets CalcStatusSupply derive it, after the capacity
                // override above.
                if (item.Unit == 19)
                {
                    item.StatusRemain = item.Level;
                }
                else
                {
                    item.CalcStatusSupply();
                }
                
               
            }


            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Serial numbers are fetched per position; a failed read yields the empty string
                // rather than stopping the loop.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }

            try
            {
                XmlNamespaceManager xmlManager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                xmlManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                
                XmlNamespaceManager xmlManagerProductInformation = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                xmlManagerProductInformation.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

               

                // Overlays data from the consumable XML onto SNMP supplies; each ConsumableInfo
                // builds a temporary Supply that is only used for matching and is never added to
                // the list.
                foreach (XmlNode xmlNode in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", xmlManager))
                {

                    //Default
                    Supply s = new Supply();
                    string tmpColorantValue = xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlManagerProductInformation).InnerText;
                    s.Description = tmpColorantValue;
                    

                    // Only entries whose type text contains "ink" get SupplyType.Ink; others keep
                    // the Supply default type and can only match supplies with that same type.
                    if (tmpColorantValue.ToLower().Contains("ink"))
                    {
                        s.Type = SupplyType.Ink;
                    }
                    

                    // Entries whose type text contains "print" skip reading serial, product number
                    // and icon label.
                    if (!tmpColorantValue.ToLower().Contains("print"))
                    {
                         s.SerialNumber = xmlNode.SelectSingleNode("dd:SerialNumber", xmlManagerProductInformation).InnerText;
                         s.PartNumber = xmlNode.SelectSingleNode("dd:ProductNumber", xmlManagerProductInformation).InnerText;

                        tmpColorantValue = xmlNode.SelectSingleNode("dd:ConsumableIcon/dd:Label", xmlManagerProductInformation).InnerText.ToLower();
                        
                        switch (tmpColorantValue)
                        {
                            // Icon labels k, c, m and y map to capitalized names, which still
                            // match the lowercase names set earlier because the comparison below
                            // ignores case.
                            case "k": s.ColorantValue = "Black"; break;
                            case "c": s.ColorantValue = "Cyan"; break;
                            case "m": s.ColorantValue = "Magenta"; break;
                            case "y": s.ColorantValue = "Yellow"; break;
                            default: break;
                        }

                    }

                    foreach (Supply stmp in this._printerDevice.SuppliesList)
                    {
                        // A supply matches on equal Type and case-insensitive equal ColorantValue;
                        // each matching SNMP supply takes the XML serial and part number,
                        // replacing the values found by SNMP.
                        if ((stmp.Type == s.Type) && (stmp.ColorantValue.ToLower() == s.ColorantValue.ToLower()))
                        {
                            stmp.SerialNumber = s.SerialNumber;
                            stmp.PartNumber = s.PartNumber;
                            // Integer percentage, e.g. Level 450 with MaxCapacity 1000 gives 45. A
                            // MaxCapacity of 0 throws DivideByZeroException, and the outer catch
                            // then ends the overlay for all remaining entries.
                            stmp.StatusRemain = Convert.ToInt32((stmp.Level * 100) / (stmp.MaxCapacity));
                            // Set only after the percentage above has been computed from the real
                            // capacity; a later match on the same supply would divide by this
                            // value.
                            stmp.MaxCapacity = -2;
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
            


        }

        /// <summary>
        /// Monta string para recuperar serialnumber.
        /// </summary>
        /// <param name="supplyID">Supply index</param>
        /// <returns>ieee1284 Serial Number</returns>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // The supply index is inserted into the OID before the trailing ".0", and the
                // first two characters of the response are dropped; a failed read or a response
                // shorter than two characters returns "".
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }

        }

    }
}
