/*
 * Collects firmware, counter and supply data for one printer model by combining SNMP queries with
 * three XML documents that the constructor fetches once and keeps in fields. GetFirmwareVersion
 * reads the product configuration document. LoadCountersList lets the base class and a counters
 * rule fill the device's counter list, then prunes and zeroes some entries and adds counters
 * parsed from the usage document. LoadSuppliesList builds the supply list from SNMP rows and fills
 * per-row values in several passes keyed by row position. It then derives part numbers and
 * remaining levels and overlays serial and part numbers from the consumable document. Both load
 * methods write their results into the shared printer device object.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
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
    public class HPPageWideManagedMFPP77740dn : HPStatistics
    {
        /// <summary>
        /// The three documents are fetched once in the constructor, so every later call works on
        /// data as it stood at construction: xmlDoc is the usage document read by LoadCountersList,
        /// the other two feed GetFirmwareVersion and the consumable overlay at the end of
        /// LoadSuppliesList.
        /// </summary>
        private XmlDocument xmlDoc = null;
        private XmlDocument xmlDocProductConfigDyn = null;
        private XmlDocument xmlDocConsumableConfigDyn = null;

        /// <summary>
        /// The device is stored first because the helper is built from it; all three documents are
        /// then loaded eagerly.
        /// </summary>
        public HPPageWideManagedMFPP77740dn(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocProductConfigDyn = xmlHelper.GetProductConfigDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        public override string GetFirmwareVersion()
        {
            // Stays empty when the document has no matching Version node.
            string firmwareVersion = string.Empty;
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmgr.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // A separate manager carries only the dd prefix, used for the relative Revision lookup
            // inside each Version node.
            XmlNamespaceManager nsmgrAux = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgrAux.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // If several Version nodes match, each overwrites firmwareVersion, so the Revision of
            // the last one is returned.
            foreach (XmlNode productVersionNode in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmgr))
            {
                firmwareVersion = productVersionNode.SelectSingleNode("dd:Revision", nsmgrAux).InnerText;
            }

            return firmwareVersion;
        }

        public override void LoadCountersList()
        {
            // Order matters: the base class and the counters rule fill the list first so that the
            // loop below can prune what they added.
            base.LoadCountersList();

            HPFourthAccentCountersRule countersRule = new HPFourthAccentCountersRule(this._printerDevice);
            countersRule.LoadCountersList();

            // Remover Contadores Fora do Novo Padrão
            foreach (Counter item in (new List<Counter>(this._printerDevice.CountersList)))
            {
                // The loop walks a copy of the list, so Remove can run on the real list without
                // invalidating the enumerator; simplex counters are kept but their Mono and Color
                // are cleared.
                if (item.Type == CounterType.TotalPrintedSimplex)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
                // TotalPrintedDuplexPaper and TotalScan are removed here and rebuilt below from
                // the usage document, so if that parsing throws first the device is left without
                // them.
                if (item.Type == CounterType.TotalPrintedDuplex || item.Type == CounterType.TotalCopyImpressions || item.Type == CounterType.TotalDigitalize || item.Type == CounterType.TotalPrintedDuplexPaper || item.Type == CounterType.TotalScan)
                {
                    this._printerDevice.CountersList.Remove(item);
                }
            }

            // Any missing node or unparsable number throws and is swallowed here, which stops the
            // remaining parsing; counters already passed to Statistic.AddCounter stay in place.
            try
            {
                // Two managers: one maps the pudyn prefix for the absolute subunit paths, the
                // other maps dd for lookups relative to each subunit node.
                XmlNamespaceManager nsmgrTotalImpressions = new XmlNamespaceManager(this.xmlDoc.NameTable);
                nsmgrTotalImpressions.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
                XmlNamespaceManager nsmgrTotalImpressionsAux = new XmlNamespaceManager(this.xmlDoc.NameTable);
                nsmgrTotalImpressionsAux.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode productUsageDynNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrTotalImpressions))
                {
                    Counter counterTotalImpressions = new Counter(CounterType.TotalPrinted);
                    counterTotalImpressions.Mono = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:MonochromeImpressions", nsmgrTotalImpressionsAux).InnerText);
                    counterTotalImpressions.Color = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:ColorImpressions", nsmgrTotalImpressionsAux).InnerText);
                    // Total is computed rather than read, e.g. 800 mono plus 200 color gives 1000.
                    counterTotalImpressions.Total = counterTotalImpressions.Mono + counterTotalImpressions.Color;

                    Statistic.AddCounter(this._printerDevice, counterTotalImpressions);

                    Counter counterA4Equivalent = new Counter(CounterType.TotalImpressoes);
                    // A4-equivalent values may be fractional, so they are parsed as double with
                    // the invariant culture (dot as decimal separator) and truncated by the cast,
                    // e.g. "1234.75" becomes 1234.
                    counterA4Equivalent.Total = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    counterA4Equivalent.Mono = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    counterA4Equivalent.Color = (int)Convert.ToDouble(productUsageDynNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgrTotalImpressionsAux).InnerText, CultureInfo.InvariantCulture);
                    Statistic.AddCounter(this._printerDevice, counterA4Equivalent);

                    Counter counterTotalDuplex = new Counter(CounterType.TotalPrintedDuplexPaper);
                    // Duplex sheets go into Total only; Mono and Color are not set on this
                    // counter.
                    counterTotalDuplex.Total = Convert.ToInt32(productUsageDynNode.SelectSingleNode("dd:DuplexSheets", nsmgrTotalImpressionsAux).InnerText);
                    Statistic.AddCounter(this._printerDevice, counterTotalDuplex);
                }

                foreach (XmlNode scannerEngineSubunitNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrTotalImpressions))
                {
                    Counter counterTotalScan = new Counter(CounterType.TotalScan);
                    // The scan total sums ADF images, duplex sheets and flatbed images of the
                    // scanner subunit, e.g. 100 + 20 + 30 gives 150.
                    counterTotalScan.Total = Convert.ToInt32(scannerEngineSubunitNode.SelectSingleNode("dd:AdfImages", nsmgrTotalImpressionsAux).InnerText) +
                                             Convert.ToInt32(scannerEngineSubunitNode.SelectSingleNode("dd:DuplexSheets", nsmgrTotalImpressionsAux).InnerText) +
                                             Convert.ToInt32(scannerEngineSubunitNode.SelectSingleNode("dd:FlatbedImages", nsmgrTotalImpressionsAux).InnerText);
                    Statistic.AddCounter(this._printerDevice, counterTotalScan);
                }
            }
            catch (Exception) { }
        }

        public override void LoadSuppliesList()
        {
            // Starts from a new list, replacing whatever the device held; the base implementation
            // is not called here.
            _printerDevice.SuppliesList = new List<Supply>();

            // Supply rows are numbered from 1, matching the j + 1 row numbers used by the later
            // passes.
            int i = 1;

            // Discovery loop: reads descriptions at increasing row numbers until the SNMP call
            // throws or a row yields an empty description.
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    object objectResult = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), this._printerDevice);
                    if (objectResult is string)
                    {
                        supply.Description = objectResult.ToString();
                        // The replacements map characters that arrive in place of accented letters
                        // to ç and ã.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (objectResult is OctetString)
                    {
                        if (objectResult as OctetString != null)
                        {
                            // OctetString results are turned into text by hexToString, then get
                            // the same character replacements.
                            supply.Description = this.hexToString(objectResult);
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
                Statistic.AddSupply(this._printerDevice, supply);
                i++;
            }

            string oIDColorantIndexInitial = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // Later passes address row j + 1 for list position j, so they rely on SuppliesList
            // holding the rows in discovery order.
            for (int j = 0; j < this._printerDevice.SuppliesList.Count; j++)
            {
                Supply supply = this._printerDevice.SuppliesList[j];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(oIDColorantIndexInitial + Convert.ToString(j + 1), this._printerDevice);
                // ClientControlID stores a per-row OID string built the same way, without the
                // leading dot.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
            }
            
            string oIDColorantValueInitial = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int j = 0; j < this._printerDevice.SuppliesList.Count; j++)
            {
                Supply supply = this._printerDevice.SuppliesList[j];
                // When the colorant index is 0 nothing is queried and the color is inferred from
                // keywords in the description instead.
                if (supply.ColorantIndex == 0)
                {
                    // Checks run in the order black, cyan, magenta, yellow, so a text containing
                    // several keywords takes the first match; anything else becomes NoApply.
                    if (supply.Description.ToLower().IndexOf("black") > -1 ||
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 ||
                        supply.Description.ToLower().Contains("ciano"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 ||
                        supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("amarelo"))
                    {
                        supply.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // The colorant text read at the supply's colorant index is reduced to the
                        // same four names or NoApply; if the query throws, ColorantValue keeps its
                        // previous value.
                        supply.ColorantValue = SnmpHelper.GetResponse(oIDColorantValueInitial + supply.ColorantIndex.ToString(), this._printerDevice).ToString().Trim();
                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 ||
                            supply.ColorantValue.ToLower().Contains("negro") ||
                            supply.ColorantValue.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "black";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 ||
                            supply.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "cyan";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 ||
                                supply.ColorantValue.ToLower().Contains("amarillo") ||
                                supply.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "yellow";
                        }
                        else
                        {
                            supply.ColorantValue = "NoApply";
                        }
                    }
                    catch { }
                }
            }

            string oIDMaxCapacityInitial = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oIDLevelInitial       = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDTypeInitial        = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDUnitInitial        = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            // Capacity, type, level and unit are read for each row by list position, after the
            // descriptions and colors are already set.
            for (int j = 0; j < this._printerDevice.SuppliesList.Count; j++)
            {
                Supply supply         = this._printerDevice.SuppliesList[j];
                supply.MaxCapacity    = SnmpHelper.GetResponseInt32(oIDMaxCapacityInitial + Convert.ToString(j + 1), this._printerDevice);
                // The raw integer is cast straight to SupplyType with no range check.
                supply.Type           = (SupplyType)SnmpHelper.GetResponseInt32(oIDTypeInitial  + Convert.ToString(j + 1), this._printerDevice);
                supply.Level          = SnmpHelper.GetResponseInt32(oIDLevelInitial + Convert.ToString(j + 1), this._printerDevice);
                supply.Unit           = SnmpHelper.GetResponseInt32(oIDUnitInitial + Convert.ToString(j + 1), this._printerDevice);
            }
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                // Get Part-Number From Description
                try
                {
                    // The part number is taken as the last space-separated word; with no space
                    // LastIndexOf returns -1, Substring throws, and the catch leaves an empty part
                    // number.
                    int indexOfLastIndexOf = supply.Description.LastIndexOf(" ");
                    int FuncLength = supply.Description.Length - indexOfLastIndexOf;
                    string partNumberStringTest = supply.Description.Substring(indexOfLastIndexOf, FuncLength).Trim();

                    Regex regex = new Regex("\\S\\S\\d\\d\\d\\S");

                    // The regex is not anchored, but with the length check of 6 the whole word
                    // must be two non-space characters, three digits and one non-space character,
                    // e.g. "Cartridge Q2612A" yields Q2612A.
                    if (regex.IsMatch(partNumberStringTest) && partNumberStringTest.Length == 6)
                    {
                        supply.PartNumber = partNumberStringTest;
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

                if (supply.PartNumber.Length > 0)
                {
                    // Known part numbers, compared in lower case, override the capacity read over
                    // SNMP: e.g. q2612a sets MaxCapacity to 2000, while unknown part numbers keep
                    // the SNMP value.
                    switch (supply.PartNumber.ToLower())
                    {
                        case "c4127x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            supply.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            supply.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            supply.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            supply.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            supply.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            supply.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            supply.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            supply.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            supply.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            supply.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            supply.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            supply.MaxCapacity = 6500;
                            break;
                    }
                }

                // For unit 19 the level is used directly as the remaining status; for any other
                // unit CalcStatusSupply computes it.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    supply.CalcStatusSupply();
                }
            }

            for (int i2 = 0; i2 < this._printerDevice.SuppliesList.Count; i2++)
            {
                // Serial numbers are read per row from SNMP here and may be overwritten by the
                // consumable document below, so this pass must come first.
                this._printerDevice.SuppliesList[i2].SerialNumber = this.GetSerialNumberFromSupply(i2 + 1);
            }

            try
            {
                // The whole overlay sits in one try, so a missing node in any ConsumableInfo entry
                // stops processing of all later entries.
                XmlNamespaceManager nsmgrConsumable = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsmgrConsumable.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                XmlNamespaceManager nsmgrConsumableAux = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsmgrConsumableAux.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode consumableInfoNode in this.xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrConsumable))
                {
                    Supply consumable = new Supply();
                    string consumableType = consumableInfoNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgrConsumableAux).InnerText;
                    consumable.Description = consumableType;

                    // Only types containing "ink" get SupplyType.Ink; others keep the default type
                    // of a new Supply, and the type must equal the supply's type for the match
                    // below.
                    if (consumableType.ToLower().Contains("ink"))
                    {
                        consumable.Type = SupplyType.Ink;
                    }

                    // Entries whose type contains "print" skip the serial, part number and colour
                    // lookups.
                    if (!consumableType.ToLower().Contains("print"))
                    {
                        consumable.SerialNumber = consumableInfoNode.SelectSingleNode("dd:SerialNumber", nsmgrConsumableAux).InnerText;
                        consumable.PartNumber = consumableInfoNode.SelectSingleNode("dd:ProductNumber", nsmgrConsumableAux).InnerText;
                        // The icon label letter k, c, m or y selects the colour; any other label
                        // leaves ColorantValue unset.
                        switch (consumableInfoNode.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmgrConsumableAux).InnerText.ToLower())
                        {
                            case "k":
                                consumable.ColorantValue = "Black";
                                break;
                            case "c":
                                consumable.ColorantValue = "Cyan";
                                break;
                            case "m":
                                consumable.ColorantValue = "Magenta";
                                break;
                            case "y":
                                consumable.ColorantValue = "Yellow";
                                break;
                        }
                    }

                    foreach (Supply supply in this._printerDevice.SuppliesList)
                    {
                        // Matching is by type and case-insensitive colour, so the capitalised
                        // names here match the lower-case ones set earlier; every matching supply
                        // is updated.
                        if (supply.Type == consumable.Type &&
                            supply.ColorantValue.ToLower() == consumable.ColorantValue.ToLower())
                        {
                            supply.SerialNumber = consumable.SerialNumber;
                            supply.PartNumber = consumable.PartNumber;
                            // StatusRemain uses integer division before MaxCapacity is replaced by
                            // Undefined: level 300 of capacity 1200 gives 30000 / 1200 = 25; a
                            // capacity of 0 throws and the outer catch ends the overlay.
                            supply.StatusRemain = Convert.ToInt32((supply.Level * 100) / supply.MaxCapacity);
                            supply.MaxCapacity = (int)Utils.Counter.Undefined;
                        }
                    }
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Reads the serial number for a 1-based supply row.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // The response text loses its first two characters; any exception, including a
                // response shorter than two characters, yields an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", this._printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }
    }
}
