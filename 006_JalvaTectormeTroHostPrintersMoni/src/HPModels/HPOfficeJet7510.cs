/*
 * Gathers firmware, page and scan counters, and supply data for one printer by combining three XML
 * documents fetched from the device's web interface with SNMP queries. The constructor downloads
 * the product usage, product configuration and consumable configuration documents once, so the
 * later Get and Load methods read only these cached copies. LoadSuppliesList first discovers
 * supplies over SNMP by row number, then fills colour, capacity, type and status in successive
 * passes over the device's supply list. It finally overlays serial number, part number and level
 * taken from the consumable XML. Counters and supplies are registered on the given printer device
 * through Statistic.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
internal class HPOfficeJet7510 : HPStatistics
{
    /// <summary>
    /// Product usage document, the source of print and scan counters in LoadCountersList.
    /// </summary>
    private System.Xml.XmlDocument xmlDoc;
    /// <summary>
    /// Product configuration document, read only by GetFirmwareVersion.
    /// </summary>
    private System.Xml.XmlDocument xmlDocProductConfigDyn;
    /// <summary>
    /// Consumable configuration document, used by the last pass of LoadSuppliesList to overlay
    /// serial number, part number and level.
    /// </summary>
    private System.Xml.XmlDocument xmlDocConsumableConfigDyn;

    /// <summary>
    /// The device is stored before the XML helper is created because the helper is built from it;
    /// all three documents are fetched here, once per instance.
    /// </summary>
    public HPOfficeJet7510(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
    {
        _printerDevice = printerDevice;
        var webParserXml = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser.HPXmlHelper(_printerDevice, null);

        this.xmlDoc = webParserXml.GetProductUsageDyn();
        xmlDocProductConfigDyn = webParserXml.GetProductConfigDyn();
        xmlDocConsumableConfigDyn = webParserXml.GetConsumableConfigDyn();
    }

    public override string GetFirmwareVersion()
    {
        var retVal = string.Empty;

        // Two namespace managers share the document's name table: the first resolves the prefixes
        // of the absolute path, and the second only the dd prefix for the relative Revision
        // lookup.
        var nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
        nsmgrUsage.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
        nsmgrUsage.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
        nsmgrUsage.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

        var nsmgr = new System.Xml.XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
        nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

        // Each matching Version node overwrites retVal, so the last one's Revision wins, and with
        // no match the result stays empty. A Version without a Revision child gives a null node,
        // and reading InnerText then throws with no catch here.
        foreach (var item in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmgrUsage))
        {
            var padrao = ((System.Xml.XmlNode)item).SelectSingleNode("dd:Revision", nsmgr);
            retVal = padrao.InnerText;
        }
        return retVal;
    }

    public override void LoadCountersList()
    {
            // The base load runs first; the loop then zeroes Mono and Color on only the first
            // ImpressaoMono counter it finds and leaves its Total untouched.
            base.LoadCountersList();
            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.ImpressaoMono)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    break;
                }
            }

            var nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrUsage.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // One Outros counter is added per PrinterSubunit, with mono, colour and total taken
            // straight from the XML. A missing element or a non-numeric value throws here
            // uncaught, and counters added before the failure stay registered.
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrUsage))
            {
                var count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Outros);
                count.Mono = System.Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                count.Color = System.Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                count.Total = System.Convert.ToInt32(item.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, count);
            }

            // Both scan counts are summed into one Digitalizado counter, for example AdfImages 120
            // and FlatbedImages 30 give Total 150.
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrUsage))
            {
                var count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Digitalizado);
                count.Total = System.Convert.ToInt32(item.SelectSingleNode("dd:AdfImages", nsmgr).InnerText); //Digitalizado ADF
                count.Total += System.Convert.ToInt32(item.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText); //Digitalizado PE
                Statistic.AddCounter(_printerDevice, count);
            }
    }

    public override void LoadSuppliesList()
    {
            // Supply rows are probed from 1 upward, and the loop ends at the first SNMP error or
            // the first empty description, so rows after a gap are never read.
            int supplyID = 1;
            while (true)
            {
                var supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();
                try
                {
                    var supplyDescriptionObject = SnmpHelper.GetResponse(this.oIDDescriptionInitial + supplyID.ToString(), _printerDevice);
                    // The response arrives either as a plain string or as an OctetString that
                    // hexToString converts, and both paths apply the same character replacements.
                    if (supplyDescriptionObject is string)
                    {
                        supply.Description = supplyDescriptionObject.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (supplyDescriptionObject is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (supplyDescriptionObject as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(supplyDescriptionObject);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }
                // A supply is added only after a non-empty description is read, so list position i
                // lines up with SNMP row i + 1 in the later passes, as long as the list held no
                // earlier entries.
                if (supply.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(_printerDevice, supply);
                supplyID++;
            }

            // Colorant index and the client control OID are both keyed by list position plus one,
            // the same row number used during discovery.
            var oIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(oIDColorantIndex + System.Convert.ToString(i + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + System.Convert.ToString(i + 1);
            }

            var oIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // A zero colorant index leaves no colorant row to query, so the colour is inferred
                // from English, Spanish or Portuguese words in the description, and anything
                // unrecognised becomes NoApply.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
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
                        // The colorant name read over SNMP is trimmed and reduced to the same
                        // fixed set of lower-case names; if the query throws, the empty catch
                        // leaves ColorantValue as it was before this step.
                        supply.ColorantValue = SnmpHelper.GetResponse(oIDColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "black";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "cyan";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                        }
                        else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "yellow";
                        }
                        else
                        {
                            supply.ColorantValue = "NoApply";
                        }
                    }
                    catch
                    {
                    }
                }
            }

            var oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // Capacity, type and unit come from three more SNMP columns by row number, and the
            // integer type code is cast directly to SupplyType.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxCapacity + System.Convert.ToString(i + 1), _printerDevice);
                supply.Type = (JalvaTec.tormeTro.Host.Business.Supplies.SupplyType)SnmpHelper.GetResponseInt32(oIDType + System.Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(oIDUnit + System.Convert.ToString(i + 1), _printerDevice);
            }

            foreach (var supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // The part number is the last space-separated word of the description: for
                    // "Black Cartridge CC530A" this gives "CC530A", which matches two non-space
                    // characters, three digits and one non-space character. The length check of
                    // six makes the unanchored pattern cover the whole word. With no space,
                    // LastIndexOf returns -1, Substring throws and the catch clears the part
                    // number.
                    int firstSpace = supply.Description.LastIndexOf(" ");
                    int lenght = supply.Description.Length - firstSpace;
                    string partNumber = supply.Description.Substring(firstSpace, lenght).Trim();
                    var regexItem = new System.Text.RegularExpressions.Regex("\\S\\S\\d\\d\\d\\S");
                    if (regexItem.IsMatch(partNumber) && partNumber.Length == 6)
                    {
                        supply.PartNumber = partNumber;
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
                
                // A known part number, compared in lower case, replaces the SNMP maximum capacity
                // with a fixed value, and any other part number keeps the value read over SNMP.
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
                        default:
                            break;
                    }
                }

                // With unit code 19 the current Level is used directly as the remaining status,
                // and any other unit lets CalcStatusSupply derive it.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    supply.CalcStatusSupply();
                }
            }

            // Serial numbers are fetched by row number, list index plus one, and a failed query
            // gives an empty string without stopping the loop.
            for (int supIndex = 0; supIndex < _printerDevice.SuppliesList.Count; supIndex++)
            {
                _printerDevice.SuppliesList[supIndex].SerialNumber = GetSerialNumberFromSupply(supIndex + 1);
            }

            ///////////////////// segunda passada atraves do /DevMgmt/ConsumableConfigDyn/SerialNumber ////////////////////
            try
            {
                // This pass runs after every SNMP pass, so its values overwrite serial, part
                // number, level and capacity for matched supplies. Any exception ends the pass
                // silently and keeps the updates already made.
                System.Xml.XmlNamespaceManager nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgrUsage.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
                System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
                foreach (System.Xml.XmlNode item in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrUsage))
                {
                    var supplyOrig = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();
                    string consumableTypeEnum = item.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText;
                    supplyOrig.Description = consumableTypeEnum;

                    // Only consumables whose type text contains "ink" get the Ink type, and others
                    // keep the type of a new Supply.
                    if (consumableTypeEnum.ToLower().Contains("ink"))
                    {
                        supplyOrig.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Ink;
                    }

                    // Entries whose type text contains "print" skip this block, so they carry no
                    // serial number, part number or colour of their own.
                    if (!consumableTypeEnum.ToLower().Contains("print"))
                    {
                        supplyOrig.SerialNumber = item.SelectSingleNode("dd:SerialNumber", nsmgr).InnerText;
                        supplyOrig.PartNumber = item.SelectSingleNode("dd:ProductNumber", nsmgr).InnerText;

                        // The icon label letter maps to a capitalised colour name, and other
                        // letters leave the colour unset. The comparison below ignores case, so
                        // these names still match the lower-case names set earlier.
                        switch (item.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmgr).InnerText.ToLower())
                        {
                            case "k":
                                supplyOrig.ColorantValue = "Black";
                                break;
                            case "c":
                                supplyOrig.ColorantValue = "Cyan";
                                break;
                            case "m":
                                supplyOrig.ColorantValue = "Magenta";
                                break;
                            case "y":
                                supplyOrig.ColorantValue = "Yellow";
                                break;
                            default:
                                break;
                        }
                    }

                    foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply supply in _printerDevice.SuppliesList)
                    {
                        // Every supply with the same type and colour is updated, so two list
                        // entries of the same ink both receive this entry's data. For example, an
                        // ink entry labelled K gives Ink and Black and matches a supply with Type
                        // Ink whose colour was normalised earlier to black.
                        if (supply.Type == supplyOrig.Type && supply.ColorantValue.ToLower() == supplyOrig.ColorantValue.ToLower())
                        {
                            supply.SerialNumber = supplyOrig.SerialNumber;
                            supply.PartNumber = supplyOrig.PartNumber;
                            // The remaining percentage becomes both Level and StatusRemain,
                            // replacing the status computed in the earlier pass, and matched
                            // supplies get MaxCapacity -2.
                            supplyOrig.StatusRemain = supply.Level = System.Convert.ToInt32(item.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr).InnerText);
                            supply.StatusRemain = System.Convert.ToInt32(item.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr).InnerText);
                            supply.MaxCapacity = -2;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
    }

    /// <summary>
    /// Queries a per-supply OID built from the row number and drops the first two characters of the
    /// response text. An SNMP error, a null response or text shorter than two characters all fall
    /// into the catch and give an empty string.
    /// </summary>
    private string GetSerialNumberFromSupply(int supplyID)
    {
        try
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
        }
        catch
        {
            return "";
        }
    }
}
