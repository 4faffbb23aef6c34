/*
 * Builds the device's capability flags, usage counters and supply list for one printer model by
 * combining SNMP queries with two XML usage documents. Both XML documents are fetched once in the
 * constructor and read later by LoadCountersList and LoadSuppliesList, so those methods see the
 * data as it stood when the object was built. LoadSuppliesList runs in stages over the same
 * SuppliesList: it discovers supplies, resolves their colorants, reads capacity and level, derives
 * part numbers, and then overwrites matching entries with serial, part number and percentage data
 * from the consumable XML. Later stages overwrite values set by earlier ones, so the order of the
 * stages matters.
 */
using System;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Globalization;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet200colorMFPM276nw : HPStatistics
    {
        /// <summary>
        /// Product usage XML, read by LoadCountersList for print, A4-equivalent and scanner counts.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Consumable configuration XML, read only by the final merge step in LoadSuppliesList.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPLaserJet200colorMFPM276nw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            // Both documents are fetched here, so constructing this object already performs the
            // network requests.
            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        public override void GetIsCopier()
        {
            // The capability flags below are fixed values for this model and are not queried from
            // the device.
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetSerialNumber()
        {
            // Reads the value from SNMP row 1 and returns it as text. Any failure in the query
            // propagates to the caller.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        /// <summary>
        /// Adds one PrintTotal counter from SNMP, then a mono/colour counter and an A4-equivalent
        /// counter for each printer subunit, and finally one ADF counter and one flatbed scan
        /// counter summed over all scanner engine subunits.
        /// </summary>
        public override void LoadCountersList()
        {
            //Total
            XmlNamespaceManager nsmgrpudyn = new XmlNamespaceManager(this.xmlDoc.NameTable);
            // Two managers share the document's name table, one for each prefix. The XPath queries
            // use "pudyn" for the top-level subunit elements and "dd" for the values inside them.
            nsmgrpudyn.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter counter = new Counter(CounterType.PrintTotal);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Impressions by size
            Counter counter2;
            foreach (XmlNode productNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrpudyn))
            {
                counter = new Counter(CounterType.PrintMono);
                // A missing child element makes SelectSingleNode return null, and the InnerText
                // access then throws. That aborts the whole method, including counters not yet
                // added.
                counter.Mono = Convert.ToInt32(productNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                counter.Color = Convert.ToInt32(productNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                // Total is derived rather than read. For example, 1200 mono and 800 colour
                // impressions give 2000.
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(_printerDevice, counter);

                counter2 = new Counter(CounterType.PrintEquivalentToA4);
                // A4-equivalent values are parsed as doubles using the invariant culture, so
                // "1234.5" reads as 1234.5 on any machine locale, and the int cast then truncates
                // it to 1234.
                counter2.Total = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions",nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter2.Mono = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                counter2.Color = (int)Convert.ToDouble(
                    productNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter2);
            }

            Counter scansADF = new Counter(CounterType.ScanningADFUnit);
            Counter scansFlatbet = new Counter(CounterType.ScanningFlatbet);

            // Counts from every scanner engine subunit are summed into the two counters. Both
            // counters are still added after the loop even when no such subunit exists.
            foreach (XmlNode scannerNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrpudyn))
            {
                scansADF.Total  += Convert.ToInt32(scannerNode.SelectSingleNode("dd:AdfImages", nsmgr).InnerText);
                scansFlatbet.Total += Convert.ToInt32(scannerNode.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText);
            }
            Statistic.AddCounter(_printerDevice, scansADF);
            Statistic.AddCounter(_printerDevice, scansFlatbet);

        }

        /// <summary>
        /// Discovers supplies by probing SNMP rows 1, 2, 3 and so on, then fills colorant,
        /// capacity, level, part number, status and serial number for each one. Finally it lets the
        /// consumable XML overwrite the entries that match by type and colour.
        /// </summary>
        public override void LoadSuppliesList()
        {

            // Supply rows are numbered from 1.
            int suppliesCount = 1;
            Supply newSupply;
            object r;
            // The loop ends on the first row whose query throws or whose description comes back
            // empty. Rows after a gap are never read.
            while (true)
            {
                newSupply = new Supply();
                try
                {
                    r = SnmpHelper.GetResponse(oIDDescriptionInitial + suppliesCount.ToString(), _printerDevice);
                    // The response may arrive either as a string or as an OctetString. Both
                    // branches then apply the same character replacements to the description.
                    if (r is string)
                    {
                        newSupply.Description = r.ToString();
                        // Replaces the characters « and ‡ with ç and Æ with ã in the description
                        // text.
                        newSupply.Description = newSupply.Description
                            .Replace("«", "ç")
                            .Replace("‡", "ç")
                            .Replace("Æ", "ã");
                    }
                    else if (r is OctetString)
                    {
                        if (r as OctetString != null)
                        {
                            newSupply.Description = hexToString(r);
                        }
                        
                        newSupply.Description = newSupply.Description
                            .Replace("«", "ç")
                            .Replace("‡", "ç")
                            .Replace("Æ", "ã");

                    }
                }
                catch
                {
                    break;
                }

                if (newSupply.Description.Length == 0)
                    break;

                // Supplies are added in row order, and the stages below rely on that order.
                Statistic.AddSupply(_printerDevice, newSupply);
                suppliesCount++;
            }

            //ColorantIndex
            int i;
            string prPath = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // This stage and the later ones treat list position i as SNMP row i+1. That only lines
            // up if SuppliesList holds exactly the rows added above, in the same order.
            for (i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply obj = _printerDevice.SuppliesList[i];
                obj.ColorantIndex = SnmpHelper.GetResponseInt32(prPath + Convert.ToString(i + 1), _printerDevice);
                // ClientControlID stores the OID of this supply's row, written without a leading
                // dot.
                obj.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            //ColorantValue
            prPath = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply obj = _printerDevice.SuppliesList[i];
                // A colorant index of 0 means there is no colorant entry to query, so the colour
                // is guessed from keywords in the description. Both branches reduce the result to
                // black, cyan, magenta, yellow or NoApply.
                if (obj.ColorantIndex == 0)
                {
                    // The keywords are matched case-insensitively and include English, Spanish and
                    // Portuguese colour names. The checks run in a fixed order, so a description
                    // containing both "black" and "cyan" becomes black.
                    if (obj.Description.ToLower().IndexOf("black") > -1 || obj.Description.ToLower().Contains("negro") || obj.Description.ToLower().Contains("preto"))
                    {
                        obj.ColorantValue = "black";
                    }
                    else
                        if (obj.Description.ToLower().IndexOf("cyan") > -1 || obj.Description.ToLower().Contains("ciano"))
                    {
                        obj.ColorantValue = "cyan";
                    }
                    else
                        if (obj.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        obj.ColorantValue = "magenta";
                    }
                    else
                        if (obj.Description.ToLower().IndexOf("yellow") > -1 || obj.Description.ToLower().Contains("amarillo") || obj.Description.ToLower().Contains("amarelo"))
                    {
                        obj.ColorantValue = "yellow";
                    }
                    else
                    {
                        obj.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // Looks up the colorant name in the row given by ColorantIndex, not by the
                        // supply's own position.
                        obj.ColorantValue = SnmpHelper.GetResponse(prPath + obj.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (obj.ColorantValue.ToLower().IndexOf("black") > -1 || obj.ColorantValue.ToLower().Contains("negro") || obj.ColorantValue.ToLower().Contains("preto"))
                        {
                            obj.ColorantValue = "black";
                            // Once a colour matches, continue moves on to the next supply so that
                            // NoApply is not written over it.
                            continue;
                        }

                        if (obj.ColorantValue.ToLower().IndexOf("cyan") > -1 || obj.ColorantValue.ToLower().Contains("ciano"))
                        {
                            obj.ColorantValue = "cyan";
                            continue;
                        }

                        if (obj.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            obj.ColorantValue = "magenta";
                            continue;
                        }

                        if (obj.ColorantValue.ToLower().IndexOf("yellow") > -1 || obj.ColorantValue.ToLower().Contains("amarillo") || obj.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            obj.ColorantValue = "yellow";
                            continue;
                        }

                        // Reached only when no colour keyword matched. If the query throws, the
                        // catch leaves ColorantValue as it was.
                        obj.ColorantValue = "NoApply";
                    }
                    catch
                    {
                    }
                }
            }

            string prPathMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string prPathLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string prPathType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string prPathUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            //MaxCapacity, Type, Level e Unit
            for (i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Type is cast straight from the SNMP integer, so the device's numbering must
                // match the SupplyType values.
                Supply obj = _printerDevice.SuppliesList[i];
                obj.MaxCapacity = SnmpHelper.GetResponseInt32(prPathMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                obj.Type = (SupplyType)SnmpHelper.GetResponseInt32(prPathType + Convert.ToString(i + 1), _printerDevice);
                obj.Level = SnmpHelper.GetResponseInt32(prPathLevel + Convert.ToString(i + 1), _printerDevice);
                obj.Unit = SnmpHelper.GetResponseInt32(prPathUnit + Convert.ToString(i + 1), _printerDevice);
            }

            int pos, len;
            string aux;
            foreach (Supply obj in _printerDevice.SuppliesList)
            {
                try
                {
                    // Takes the last space-separated word of the description as the candidate part
                    // number. If the description has no space, LastIndexOf returns -1, Substring
                    // throws, and the catch leaves PartNumber empty.
                    pos = obj.Description.LastIndexOf(" ");
                    len = obj.Description.Length - pos;
                    aux = obj.Description.Substring(pos, len).Trim();

                    // The candidate must be exactly six characters: two non-space characters,
                    // three digits, then one more non-space character. For example, "HP Toner
                    // CE255X" yields "CE255X".
                    Regex regVerifyPartNumber = new Regex(@"\S\S\d\d\d\S");
                    if (regVerifyPartNumber.IsMatch(aux) && aux.Length == 6)
                    {
                        obj.PartNumber = aux;
                    }
                    else
                    {
                        obj.PartNumber = "";
                    }
                }
                catch
                {
                    obj.PartNumber = "";
                }

                // A recognised part number replaces the SNMP capacity with a fixed page count.
                // Matching ignores case, so "CE255X" becomes "ce255x" and sets 12000. Unlisted
                // part numbers keep the SNMP value.
                if (obj.PartNumber.Length > 0)
                    switch (obj.PartNumber.ToLower())
                    {
                        case "c4127x":
                            obj.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            obj.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            obj.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            obj.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            obj.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            obj.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            obj.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            obj.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            obj.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            obj.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            obj.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            obj.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            obj.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            obj.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            obj.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            obj.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            obj.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            obj.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            obj.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            obj.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            obj.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            obj.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            obj.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            obj.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            obj.MaxCapacity = 6500;
                            break;
                    }

                //Header definition - Upper cover/Output bin = Unit 19
                if (obj.Unit == 19/*Other*/)
                {
                    // For unit 19 the raw level is used directly as the remaining status. Every
                    // other unit goes through CalcStatusSupply.
                    obj.StatusRemain = obj.Level;
                }
                else
                    obj.CalcStatusSupply();
            }

            //SerialNumber
            for (i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Serial numbers are queried per supply by row number starting at 1. Any of them
                // may be replaced by the XML merge below.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }
            
            //O código a seguir também pegaria os números de série, pórem esta forma é mais precisa para sprint toners hexadecimais.
            try
            {
                // Any failure in this block (a missing node, a number that does not parse, a null
                // colour value) silently stops the remaining merges. Supplies not yet merged keep
                // their SNMP-derived values.
                XmlNamespaceManager nsmgrpudyn = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsmgrpudyn.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode consumableNode in this.xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrpudyn))
                {
                    // A temporary supply used only to carry one consumable's values into the
                    // matching entries of SuppliesList.
                    Supply supply = new Supply();
                    string consumableType = consumableNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText;
                    supply.Description = consumableType;
                    // Only consumables whose type contains "toner" get TonerCartridge. Any other
                    // type keeps the default type of a new Supply.
                    if (consumableType.ToLower().Contains("toner"))
                    {
                        supply.Type = SupplyType.TonerCartridge;
                    }
                    // Consumables whose type contains "print" keep only their description and
                    // type. No serial, part number or colour is read for them.
                    if (!consumableType.ToLower().Contains("print"))
                    {
                        supply.SerialNumber = consumableNode.SelectSingleNode("dd:SerialNumber", nsmgr).InnerText;
                        supply.PartNumber = consumableNode.SelectSingleNode("dd:ProductNumber", nsmgr).InnerText;
                        supply.StatusRemain = Convert.ToInt32(consumableNode.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr).InnerText);
                        // Label codes k, c, m and y become capitalised colour names. The later
                        // comparison ignores case, so "Black" still matches "black".
                        switch (consumableNode.SelectSingleNode("dd:ConsumableLabelCode", nsmgr).InnerText.ToLower())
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
                        }
                    }
                    foreach (Supply supplyToMerge in _printerDevice.SuppliesList)
                    {
                        // Every existing supply with the same type and colour is updated, so one
                        // consumable can overwrite several entries.
                        if (supplyToMerge.Type == supply.Type && supplyToMerge.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            supplyToMerge.SerialNumber = supply.SerialNumber;
                            supplyToMerge.PartNumber = supply.PartNumber;
                            supplyToMerge.StatusRemain = supply.StatusRemain;
                            supplyToMerge.Level = supply.StatusRemain;
                            // The XML percentage replaces both StatusRemain and Level, and
                            // MaxCapacity is set to -2 for every merged entry.
                            supplyToMerge.MaxCapacity = -2;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the serial number for one supply row, numbered from 1. The first two characters
        /// of the response are dropped. Any failure, including a response shorter than two
        /// characters, returns an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
            }
            catch { return ""; }
        }

    }
}
