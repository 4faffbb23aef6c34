/*
 * Builds the profile of a colour plotter from SNMP queries plus two XML documents that HPXmlHelper
 * fetches once in the constructor. LoadCountersList turns the product-usage document's square-inch
 * area total into several area and length counters. LoadSuppliesList first enumerates the supply
 * rows over SNMP. It then fills in colorant, capacity, type, level and unit for each row, rescales
 * and derives status, and finally overlays serial numbers and remaining percentages from the
 * consumable XML. Both Load methods read the XML snapshots taken at construction, not fresh data.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.PageDescription;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.MonitorSNMP;
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPDesignjetT1530 : HPStatistics
    {
        private string ValueBuffer { get; set; }
        /// <summary>
        /// Consumable configuration XML fetched in the constructor; LoadSuppliesList reads its
        /// ConsumableInfo entries in its final step.
        /// </summary>
        System.Xml.XmlDocument xmlDocConsumableConfigDyn;
        /// <summary>
        /// Product-usage XML fetched in the constructor; LoadCountersList reads its UsageByMediaKey
        /// entries.
        /// </summary>
        System.Xml.XmlDocument xmlDoc;
        /// <summary>
        /// Static, so it is shared by every instance; each constructor call replaces it, and all
        /// instances then trace through the most recently created TraceHelper.
        /// </summary>
        private static TraceHelper _trace;
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;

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
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Both XML fetches happen here, so creating an instance already contacts the device. A
        /// null document would make LoadCountersList throw, while LoadSuppliesList swallows the
        /// same failure inside its final try block.
        /// </summary>
        public HPDesignjetT1530(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);

            var hPXmlHelper = new HPXmlHelper(_printerDevice, _trace);

            xmlDoc = hPXmlHelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = hPXmlHelper.GetConsumableConfigDyn();
        }

        /// <summary>
        /// None of the XPath reads here are guarded. A missing MediaKey, TotalAreaUsed, Unit or
        /// ValueFloat node makes SelectSingleNode return null, and the resulting exception reaches
        /// the caller.
        /// </summary>
        public override void LoadCountersList()
        {
            _trace.Write("Counters");

            var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var nsmgrUnits = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrUnits.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var xmlNodeList = xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMediaKey", nsmgr);

            foreach (System.Xml.XmlNode node in xmlNodeList)
            {
                string mediaKey = node.SelectSingleNode("dd:MediaKey", nsmgrUnits).InnerText;

                // Only entries whose media key text is exactly "1000" produce counters; every
                // other entry is skipped.
                if (mediaKey.Equals("1000"))
                {

                    var totalAreaUsed = node.SelectSingleNode("pudyn:TotalAreaUsed", nsmgr);
                    var totalArea = totalAreaUsed.SelectSingleNode("dd:Unit", nsmgrUnits).InnerText;
                    // Only totals in square inches, compared case-insensitively, are converted;
                    // any other unit adds no counters.
                    if (totalArea.ToLower().Equals("squareinches"))
                    {
                        // InvariantCulture keeps "." as the decimal separator whatever the host
                        // locale is.
                        double quadpas = Convert.ToDouble(totalAreaUsed.SelectSingleNode("dd:ValueFloat", nsmgrUnits).InnerText, CultureInfo.InvariantCulture);
                        // One square inch is 0.00064516 m². For example, 10000 in² gives 6.4516
                        // m², and multiplying by 10000 gives 64516 cm².
                        double mquadrados = (quadpas * 0.00064516);
                        double met = (quadpas * 0.00694444);
                        double cm = (mquadrados * 10000);

                        // CUMULATIVE_AREAS and CUMULATIVE_AREAS_CM both receive the cm² value.
                        // Convert.ToInt32 rounds to the nearest integer, ties to even, and throws
                        // OverflowException above Int32.MaxValue.
                        var count = new Counter(CounterType.CUMULATIVE_AREAS);
                        count.Total = Convert.ToInt32(Convert.ToDouble(cm));
                        Statistic.AddCounter(_printerDevice, count);
                    
                        count = new Counter(CounterType.CUMULATIVE_AREAS_CM);
                        count.Total = Convert.ToInt32(Convert.ToDouble(cm));
                        Statistic.AddCounter(_printerDevice, count);
                        // The square-metre counter is rounded too, so 6.4516 m² is stored and
                        // traced as 6.
                        count = new Counter(CounterType.CUMULATIVE_AREAS_M);
                        count.Total = Convert.ToInt32(Convert.ToDouble(mquadrados));
                        Statistic.AddCounter(_printerDevice, count);
                        _trace.Write("m²: " + count.Total.ToString());
                        // Continuing the example, 6.4516 / 0.06237 ≈ 103.44, stored as 103.
                        double linearM = mquadrados / 0.06237;
                        count = new Counter(CounterType.CUMULATIVE_LINEAR_M);
                        count.Total = Convert.ToInt32(Convert.ToDouble(linearM));
                        Statistic.AddCounter(_printerDevice, count);
                        // This counter takes met, the square-inch total times 0.00694444 (about
                        // 1/144, square feet): 10000 in² gives 69.44, stored as 69.
                        count = new Counter(CounterType.CUMULATIVE_AREAS_FT);
                        count.Total = Convert.ToInt32(Convert.ToDouble(met));
                        Statistic.AddCounter(_printerDevice, count);
                    }
                }
            }
        }

        /// <summary>
        /// Lowercases the SNMP string and returns the text between "fw:" and the next ";". For
        /// example, "mdl:x;fw:ab12;sn:y" returns "ab12". A missing ";" after "fw:" makes Substring
        /// throw, and that exception is not caught here.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string fw = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.1.1.7.0", _printerDevice).ToString().ToLower();
            var p = fw.IndexOf("fw:") + 3;
            var p2 = fw.IndexOf(";",p);
            return fw.Substring(p,p2-p);

        }
        /// <summary>
        /// Runs in stages that must stay in this order. First it enumerates supply descriptions,
        /// then reads colorant, capacity, type, level and unit per row, then rescales and derives
        /// status, then resets capacities, and last overlays XML data. Each later stage reads
        /// values the earlier ones wrote.
        /// </summary>
        public override void LoadSuppliesList()
        {
            //descrição dos suprimentos
            Int32 index = 1;
            // Walks the description column from row 1 upwards. It stops at the first SNMP
            // exception or empty description, so a gap in the rows ends the enumeration.
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // oIDDescriptionInitial is inherited, and the row number is appended to it.
                    var oKey = SnmpHelper.GetResponse(oIDDescriptionInitial + index.ToString(), _printerDevice);
                    if (oKey is string)
                    {
                        supply.Description = oKey.ToString();
                        // Every "?" becomes "ç", including any real question mark in the
                        // description.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (oKey is OctetString)
                    {
                        if (((JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)(oKey)) != null)
                        {
                            supply.Description = hexToString(oKey);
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
                // Supplies are added in row order, so list position i corresponds to SNMP row i+1
                // in every later loop. This holds only while SuppliesList contains just the rows
                // added here.
                Statistic.AddSupply(_printerDevice, supply);
                index += 1;
            }
            //tipo de sprimento
            const string typeStringBase = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // A colorant index of 0 means the row has no colorant entry; the next loop then
                // infers the colour from text instead of querying it.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(typeStringBase + Convert.ToString((i + 1)), _printerDevice);
                // Stored without a leading dot; this is the description column for the same row.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString((i + 1));
            }

            const string typeColorantBase = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // The special blacks and gray are matched on the existing ColorantValue, and the
                // basic colours on Description. The order of checks matters: "matteblack" and
                // "photoblack" are tested before plain "black", which they contain. Text that
                // matches nothing becomes "NoApply".
                if (supply.ColorantIndex == 0)
                {
                    if (supply.ColorantValue.ToLower().IndexOf("matteblack") > -1)
                        supply.ColorantValue = "MatteBlack";
                    else if (supply.ColorantValue.ToLower().IndexOf("photoblack") > -1)
                        supply.ColorantValue = "PhotoBlack";
                    else if (supply.ColorantValue.ToLower().IndexOf("gray") > -1)
                        supply.ColorantValue = "Gray";
                    else if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";

                    continue;
                }
               
                // The colorant name is looked up by colorant index, not by row number, and
                // normalised with the same ordered checks. A failed read leaves ColorantValue as
                // it was.
                try
                {
                    supply.ColorantValue = SnmpHelper.GetResponse(typeColorantBase + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                    if (supply.ColorantValue.ToLower().IndexOf("matteblack") > -1)
                        supply.ColorantValue = "MatteBlack";
                    else if (supply.ColorantValue.ToLower().IndexOf("photoblack") > -1)
                        supply.ColorantValue = "PhotoBlack";
                    else if (supply.ColorantValue.ToLower().IndexOf("gray") > -1)
                        supply.ColorantValue = "Gray";
                    else if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";
                }
                catch
                {
                }

            }

            const string typePrinterMaxLevelSupplyBase = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            const string typePrinterLevelSupplyBase = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            const string typeStringSupplyBase = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            const string typeStringUnitBase = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            
            // Reads maximum capacity, type, level and unit for each row. The integer type is cast
            // to SupplyType without any range check.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(typePrinterMaxLevelSupplyBase + Convert.ToString((i + 1)), _printerDevice);
                supply.Type = (SupplyType)(SnmpHelper.GetResponseInt32(typeStringSupplyBase + Convert.ToString((i + 1)), _printerDevice));
                supply.Level = SnmpHelper.GetResponseInt32(typePrinterLevelSupplyBase + Convert.ToString((i + 1)), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(typeStringUnitBase + Convert.ToString((i + 1)), _printerDevice);
            }

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Unit code 13 scales both values by 2.5, so 400 becomes 1000. A conversion
                // failure keeps the original value.
                if (supply.Unit == 13)
                {
                    try
                    {
                        double d = (Convert.ToDouble(supply.MaxCapacity) * 2.5);
                        supply.MaxCapacity = Convert.ToInt32(d);
                    }
                    catch { }
                    try
                    {
                        double d = (Convert.ToDouble(supply.Level) * 2.5);
                        supply.Level = Convert.ToInt32(d);
                    }
                    catch { }
                }
                else if (supply.Unit == 15 && supply.MaxCapacity > 0)
                {
                    // For unit code 15 with a positive maximum, Description picks a factor: 4 for
                    // black, 7 for cyan, yellow or magenta. Level is treated as a percentage of
                    // the new maximum, using integer division. For example, black with max 100 and
                    // level 50 ends with max 400 and level 200. Other descriptions keep their raw
                    // values.
                    if (supply.Description.ToLower().IndexOf("black") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 4;
                        supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = (supply.Level * supply.MaxCapacity) / 100;
                    }
                }
                else if (supply.Unit == 18)
                {
                    // Unit code 18 divides both values by 2612.464 and rounds, so 5224928 becomes
                    // 2000.
                    double d = (Convert.ToDouble(supply.MaxCapacity) / 2612.464);
                    supply.MaxCapacity = Convert.ToInt32(d);
                    d = (Convert.ToDouble(supply.Level) / 2612.464);
                    supply.Level = Convert.ToInt32(d);
                }
                else if (supply.Unit == 19)
                {
                    // Unit code 19 marks the capacity as -2, and its status is taken straight from
                    // Level below.
                    supply.MaxCapacity = -2;
                }
                try
                {
                    // Takes the text after the last "(" without its final character. For "Ink
                    // (ABC)", start is 5 and length 3, which gives "ABC". With no "(", start is 0
                    // and the whole description minus its last character is used.
                    var _start = supply.Description.LastIndexOf("(") + 1;
                    var _end = supply.Description.Length - _start;
                    var _partNumber = supply.Description.Substring(_start, _end - 1).Trim();
                    // Candidates of up to nine characters are kept unless they contain "none", in
                    // which case PartNumber is left untouched. Longer candidates, or an exception
                    // such as an empty description, clear it.
                    if (_partNumber.Length <= 9)
                    {
                        if (!_partNumber.ToLower().Contains("none"))
                            supply.PartNumber = _partNumber;
                    }
                    else
                        supply.PartNumber = "";

                }
                catch
                {
                    supply.PartNumber = "";
                }

                // Known part numbers, compared in lowercase, replace MaxCapacity with a fixed
                // value; unlisted part numbers keep the value computed above.
                if (supply.PartNumber.Length > 0)
                {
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
                // Unit 19 copies Level into StatusRemain directly. Every other supply calls
                // CalcStatusSupply, which runs after all the capacity adjustments above.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                    supply.CalcStatusSupply();
            }

            // Runs after every status has been derived and sets every MaxCapacity to -2. The
            // scaled and table capacities therefore only matter to CalcStatusSupply and are not
            // kept on the supply objects.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                supply.MaxCapacity = -2;
            }

            // The whole overlay shares one try block. The first failure, such as a missing node or
            // a non-integer percentage, silently skips every remaining entry, and updates already
            // applied stay in place.
            try
            {
                var nsmgr = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgr.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
                var nsmgrUnits = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgrUnits.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                var xmlNodeList = xmlDocConsumableConfigDyn.SelectNodes(@"/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgr);
                foreach (System.Xml.XmlNode node in xmlNodeList)
                {
                    Supply supply_ = new Supply();
                    string type = node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgrUnits).InnerText;
                    supply_.Description = type;
                    // For entries whose type contains "print", serial number, product number and
                    // percentage are not read, so supply_ keeps the Supply defaults for them.
                    if (!type.ToLower().Contains("print"))
                    {
                        supply_.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgrUnits).InnerText;
                        supply_.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgrUnits).InnerText;
                        supply_.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgrUnits).InnerText);
                    }

                    // Matching uses exact, case-sensitive PartNumber equality. Each match gets its
                    // serial number, StatusRemain and Level overwritten with the XML percentage.
                    // When several entries match the same supply, the last one wins.
                    foreach (Supply supply in _printerDevice.SuppliesList)
                    {
                        if (supply.PartNumber == supply_.PartNumber)
                        {
                            supply.SerialNumber = supply_.SerialNumber;
                            supply.StatusRemain = supply_.StatusRemain;
                            supply.Level = supply_.StatusRemain;
                        }
                    }
                }
            }
            catch { }

        }
    }
}
