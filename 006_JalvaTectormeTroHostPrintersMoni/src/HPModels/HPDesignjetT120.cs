/*
 * Collects counters, the firmware version and supply data for a wide-format HP device by combining
 * SNMP reads with three XML documents fetched once in the constructor. LoadCountersList reads
 * per-subunit usage from the product-usage document, and GetFirmwareVersion reads the revision
 * from the product-config document. LoadSuppliesList builds the supply list over SNMP, then fills
 * in colour, capacity, level, part number, status and serial number in successive passes that pair
 * list positions with SNMP indexes. Finally, it overlays serial and part numbers from the
 * consumable-config document onto supplies with the same type and colour.
 */
using System;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Common;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPDesignjetT120 : HPStatistics
    {
        /// <summary>
        /// All three documents are fetched in the constructor; later methods read them without
        /// fetching again.
        /// </summary>
        private XmlDocument xmlDoc;
        private XmlDocument xmlDocConsumableConfigDyn;
        private XmlDocument xmlDocProductConfigDyn;

        public HPDesignjetT120(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            HPModels.HPWebParser.HPXmlHelper xmlHelper = new HPModels.HPWebParser.HPXmlHelper(this._printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
            xmlDocProductConfigDyn = xmlHelper.GetProductConfigDyn();
        }

        /// <summary>
        /// Sets IsColor without querying the device.
        /// </summary>
        public override void GetIsColor()
        {
            //todos modelos de design jet são coloridos
            this._printerDevice.IsColor = true;
        }

        /// <summary>
        /// Requires xmlDoc to be loaded. Unlike HPDefaultXMLModel, this method has no catch, so a
        /// missing element or unparsable value propagates to the caller, and counters already added
        /// stay added.
        /// </summary>
        public override void LoadCountersList()
        {
            XmlNamespaceManager nm = new XmlNamespaceManager(xmlDoc.NameTable);
            nm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nm2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Host.Business.Counters.Counter counter = null;

            // PagesPrinted comes from SNMP, independent of the XML document.
            counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.PagesPrinted);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            foreach (XmlNode x in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nm))
            {
                //---------------------------------------------------
                //Counter Default, aqui fica o que imprimiu de originais
                counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Default);
                counter.Mono = Convert.ToInt32(x.SelectSingleNode("dd:MonochromeImpressions", nm2).InnerText);
                counter.Color = Convert.ToInt32(x.SelectSingleNode("dd:ColorImpressions", nm2).InnerText);
                // Total is computed as Mono + Color rather than read, and both are parsed as
                // integers, so decimal text throws. Example: 300 mono and 120 colour give a Total
                // of 420.
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
                //---------------------------------------------------

                //---------------------------------------------------
                //Counter A4Units, aqui fica o da coluna A4 A4EquivalentImpressions
                counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.A4Units);
                // A4-equivalent values are parsed as invariant-culture doubles and truncated
                // toward zero, so "87.9" becomes 87.
                counter.Total = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(x.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nm2).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(this._printerDevice, counter);
                //---------------------------------------------------
            }
        }

        /// <summary>
        /// Returns the Revision of the last Version node matched, or an empty string if none match.
        /// The path mixes two prdcfgdyn namespace URIs, with the root resolved in one and
        /// ProductInformation in the other, so both prefixes must be registered on nm.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string firmware = string.Empty;

            XmlNamespaceManager nm = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nm.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nm.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nm.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNamespaceManager nm2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (object s in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nm))
            {
                firmware = ((XmlNode)s).SelectSingleNode("dd:Revision", nm2).InnerText;
            }

            return firmware;
        }

        /// <summary>
        /// The passes run in a fixed order, each depending on earlier ones. Discovery comes first,
        /// then colorant index, colour name, SNMP capacity/type/level/unit, part number with the
        /// capacity table and status, serial number, and the XML overlay. For example, the status
        /// step needs Level, MaxCapacity and Unit, and the overlay matches on Type and
        /// ColorantValue.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // SNMP supply indexes start at 1.
            int i = 1;

            // Each of these prefixes is completed by appending a supply or colorant index.
            string _OIDColorantValueHP = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string _OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string _OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string _OIDSupplyType= ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string _OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            // Requests descriptions at increasing indexes until a request throws or a description
            // comes back empty; each supply found is appended through Statistic.AddSupply.
            while (true)
            {
                Host.Business.Supplies.Supply supply = new Host.Business.Supplies.Supply();
                try
                {
                    // A string response is used as is, and an OctetString is converted with
                    // hexToString; both then get the same three character substitutions.
                    object st = SnmpHelper.GetResponse(this.oIDDescriptionInitial + i.ToString(), _printerDevice);
                    if (st is string)
                    {
                        supply.Description = st.ToString();

                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                    else if (st is OctetString)
                    {
                        if (st as OctetString != null)
                        {
                            supply.Description = this.hexToString(st);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                }
                catch
                {
                    // A failed request ends discovery rather than skipping that index, so a gap in
                    // the index sequence cuts the list short.
                    break;
                }

                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(this._printerDevice, supply);
                i++;
            }

            string _oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // From here on, position n in SuppliesList is paired with SNMP index n + 1, so the
            // list must hold exactly the supplies added above, in the same order.
            for (int i21 = 0; i21 < _printerDevice.SuppliesList.Count; i21++)
            {
                Host.Business.Supplies.Supply supp = _printerDevice.SuppliesList[i21];

                supp.ColorantIndex = SnmpHelper.GetResponseInt32(_oidColorantIndex + Convert.ToString(i21 + 1), _printerDevice);

                // Stores the OID string for this supply's index, without a leading dot; nothing is
                // read from the device here.
                supp.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i21 + 1);
            }


            for (int i41 = 0; i41 < _printerDevice.SuppliesList.Count; i41++)
            {
                Supply supp = _printerDevice.SuppliesList[i41];
                // An index of 0 means the colour is guessed from keywords in the description in
                // English, Spanish and Portuguese. Black is tested first, then cyan, magenta and
                // yellow, so a description containing both "black" and "cyan" becomes "black", and
                // anything unmatched becomes "NoApply".
                if (supp.ColorantIndex == 0)
                {
                    if (supp.Description.ToLower().IndexOf("black") > -1 || supp.Description.ToLower().Contains("negro") || supp.Description.ToLower().Contains("preto"))
                        supp.ColorantValue = "black";
                    else if (supp.Description.ToLower().IndexOf("cyan") > -1 || supp.Description.ToLower().Contains("ciano"))
                        supp.ColorantValue = "cyan";
                    else if (supp.Description.ToLower().IndexOf("magenta") > -1)
                        supp.ColorantValue = "magenta";
                    else if (supp.Description.ToLower().IndexOf("yellow") > -1 || supp.Description.ToLower().Contains("amarillo") || supp.Description.ToLower().Contains("amarelo"))
                        supp.ColorantValue = "yellow";
                    else
                        supp.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // Reads the colorant name over SNMP and normalises it with the same
                        // keyword order; if the request throws, ColorantValue keeps its previous
                        // value.
                        supp.ColorantValue = SnmpHelper.GetResponse(_OIDColorantValueHP + supp.ColorantIndex.ToString(), _printerDevice).ToString().Trim();

                        if (supp.ColorantValue.ToLower().IndexOf("black") > -1 || supp.ColorantValue.ToLower().Contains("negro") || supp.ColorantValue.ToLower().Contains("preto"))
                            supp.ColorantValue = "black";
                        else if (supp.ColorantValue.ToLower().IndexOf("cyan") > -1 || supp.ColorantValue.ToLower().Contains("ciano"))
                            supp.ColorantValue = "cyan";
                        else if (supp.ColorantValue.ToLower().IndexOf("magenta") > -1)
                            supp.ColorantValue = "magenta";
                        else if (supp.ColorantValue.ToLower().IndexOf("yellow") > -1 || supp.ColorantValue.ToLower().Contains("amarillo") || supp.ColorantValue.ToLower().Contains("amarelo"))
                            supp.ColorantValue = "yellow";
                        else supp.ColorantValue = "NoApply";
                    }
                    catch { }
                }
            }


            for (int i20 = 0; i20 < _printerDevice.SuppliesList.Count; i20++)
            {
                Host.Business.Supplies.Supply supp = _printerDevice.SuppliesList[i20];
                // The raw integer is cast to SupplyType; a value with no named member is kept as
                // an unnamed enum value.
                supp.MaxCapacity = SnmpHelper.GetResponseInt32(_OIDMaxCapacity + Convert.ToString(i20 + 1), _printerDevice);
                supp.Type = (Host.Business.Supplies.SupplyType)SnmpHelper.GetResponseInt32(_OIDSupplyType + Convert.ToString(i20 + 1), _printerDevice);
                supp.Level = SnmpHelper.GetResponseInt32(_OIDLevel + Convert.ToString(i20 + 1), _printerDevice);
                supp.Unit = SnmpHelper.GetResponseInt32(_OIDUnit + Convert.ToString(i20 + 1), _printerDevice);//19 percentual
            }




            // This pass also finalises StatusRemain, so it must follow the capacity, level and
            // unit reads.
            int lastSpace, lenDescription;
            string descriptionBuild;
            foreach (Host.Business.Supplies.Supply supp in _printerDevice.SuppliesList)
            {
                //busca  part number na descrição
                try
                {
                    //find last space
                    lastSpace = supp.Description.LastIndexOf(" ");
                    // Takes the last space-separated word of the description. With no space,
                    // LastIndexOf returns -1 and Substring(-1, …) throws, so the catch sets an
                    // empty part number.
                    lenDescription = supp.Description.Length - lastSpace;
                    descriptionBuild = supp.Description.Substring(lastSpace, lenDescription).Trim();
                    Regex rgx = new Regex("\\S\\S\\d\\d\\d\\S");
                    // The pattern is unanchored, so the length check forces a whole-word match:
                    // two non-space characters, three digits, one non-space character. Example:
                    // "Ink XY123Z" yields "XY123Z", while "XY1234Z" is rejected.
                    if (rgx.IsMatch(descriptionBuild) && descriptionBuild.Length == 6)
                    {
                        supp.PartNumber = descriptionBuild;
                    }
                    else
                        supp.PartNumber = "";
                }
                catch
                {
                    supp.PartNumber = "";
                }
                if (supp.PartNumber.Length > 0)
                {
                    // Listed part numbers replace the SNMP MaxCapacity with a fixed value;
                    // unlisted ones keep the SNMP value.
                    switch (supp.PartNumber.ToLower())
                    {
                        case "c4127x":
                            supp.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            supp.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            supp.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            supp.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            supp.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            supp.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            supp.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            supp.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            supp.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            supp.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            supp.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            supp.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            supp.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            supp.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            supp.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            supp.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            supp.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            supp.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            supp.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            supp.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            supp.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            supp.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            supp.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            supp.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            supp.MaxCapacity = 6500;
                            break;
                        default:
                            break;
                    }
                }

                // With unit code 19, Level is copied straight into StatusRemain; for any other
                // unit, CalcStatusSupply works from the capacity as possibly overridden by the
                // table above.
                if (supp.Unit == 19)
                {
                    supp.StatusRemain = supp.Level;
                }
                else
                {
                    supp.CalcStatusSupply();
                }
            }

            // Uses the same position-to-index pairing as the earlier passes; a failed lookup
            // yields an empty serial number.
            for (int iSupply = 0; iSupply < _printerDevice.SuppliesList.Count; iSupply++)
            {
                _printerDevice.SuppliesList[iSupply].SerialNumber = GetSerialNumberFromSupply(iSupply + 1);
            }

            // Any exception in the overlay, including a null document, is swallowed. It stops
            // processing of the remaining consumables but keeps all SNMP-derived data and any
            // overlay changes already made.
            try
            {

                XmlNamespaceManager nm = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nm.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                XmlNamespaceManager nm2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nm2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode x in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nm))
                {
                    Supply supply = new Supply();

                    string strTipo = x.SelectSingleNode("dd:ConsumableTypeEnum", nm2).InnerText;
                    supply.Description = strTipo;

                    // Entries whose type contains "ink" are typed Tonner so they can match SNMP
                    // supplies of that type; entries whose type contains "print" skip the serial
                    // number, part number and colour.
                    if (strTipo.ToLower().Contains("ink"))
                        supply.Type = SupplyType.Tonner;

                    if (!strTipo.ToLower().Contains("print"))
                    {
                        supply.SerialNumber = x.SelectSingleNode("dd:SerialNumber", nm2).InnerText;
                        supply.PartNumber = x.SelectSingleNode("dd:ProductNumber", nm2).InnerText;

                        string strColor = x.SelectSingleNode("dd:ConsumableIcon/dd:Label", nm2).InnerText.ToLower();
                        // Single-letter icon labels map to colour names, and other labels leave
                        // ColorantValue unset. The match below compares case-insensitively, so
                        // "Black" matches the SNMP pass's "black".
                        switch (strColor)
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


                    foreach (Supply supplyLoop in _printerDevice.SuppliesList)
                    {
                        // Every SNMP supply with the same Type and colour receives this
                        // consumable's serial and part numbers, replacing values set by earlier
                        // passes.
                        if (supplyLoop.Type == supply.Type && supplyLoop.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            supplyLoop.SerialNumber = supply.SerialNumber;
                            supplyLoop.PartNumber = supply.PartNumber;
                            // StatusRemain uses integer division and must be computed before
                            // MaxCapacity is overwritten. Example: Level 45 with MaxCapacity 130
                            // gives 4500 / 130 = 34. A MaxCapacity of 0 throws and ends the
                            // overlay through the outer catch.
                            supplyLoop.StatusRemain = Convert.ToInt32(supplyLoop.Level * 100 / supplyLoop.MaxCapacity);
                            supplyLoop.MaxCapacity = -2;
                        }
                    }


                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Requests an OID ending in the supply index and drops the first two characters of the
        /// response text. Any failure returns an empty string, including a response shorter than
        /// two characters.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            string serialNumber = string.Empty;
            try
            {

                serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", this._printerDevice).ToString().Substring(2);

            }
            catch { }

            return serialNumber;
        }
    }
}
