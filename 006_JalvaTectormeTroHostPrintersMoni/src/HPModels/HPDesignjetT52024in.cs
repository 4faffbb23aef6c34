/*
 * Collects usage counters and supply status for one printer model by combining SNMP reads with two
 * XML documents that are fetched from the device when the object is constructed. LoadCountersList
 * takes the overall print total from SNMP and per-subunit impression counts from the product-usage
 * XML. LoadSuppliesList walks the Printer MIB supplies table row by row and fills colorant,
 * capacity, type, level, unit, part number and serial number. It then overlays serial number, part
 * number and remaining percentage from the consumable-configuration XML onto matching supplies.
 * Both loaders write into the shared PrinterDevice, through Statistic and by changing entries of
 * its SuppliesList in place.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Xml;



using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using System.Linq;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Uses members inherited from HPStatistics (_printerDevice, OIDGeneral, oIDDescriptionInitial
    /// and hexToString) and overrides only the counter and supply loaders.
    /// </summary>
    internal class HPDesignjetT52024in : HPStatistics
    {

        #region Atributos

        /// <summary>
        /// Product-usage document returned by GetProductUsageDyn; LoadCountersList reads
        /// PrinterSubunit impression counts from it under the pudyn and dd namespaces.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Consumable-configuration document returned by GetConsumableConfigDyn; it is read only in
        /// the last phase of LoadSuppliesList, to overlay serial, product number and level on
        /// matching supplies.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        #endregion

        #region Construtores

        /// <summary>
        /// Both XML documents are fetched once here, so later loader calls see the device state as
        /// of construction, and a new instance is needed for fresh values. _printerDevice is
        /// assigned first because HPXmlHelper is built from it.
        /// </summary>
        public HPDesignjetT52024in(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }
        
        #endregion 

        #region Counters

        /// <summary>
        /// Adds one TotalPrinted counter, then two counters for each PrinterSubunit element. There
        /// is no exception handling: a missing dd element makes SelectSingleNode return null and
        /// InnerText throws, and non-integer text makes Convert.ToInt32 throw FormatException.
        /// Either case leaves the method with the counters added so far already recorded.
        /// </summary>
        public override void LoadCountersList()
        {
            // Two managers share the document's name table, one prefix each: the document-level
            // query below uses pudyn, while the per-subunit child queries use dd.
            var nsMgr = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsMgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nsMgrDD = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsMgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Total Printed Impressions
            var countergeral = new Counter(CounterType.TotalPrinted) { Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice) };
            Statistic.AddCounter(this._printerDevice, countergeral);

            // Each PrinterSubunit adds its own pair of counters; a document with no such element
            // records only the SNMP total.
            foreach (XmlNode printerSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsMgr))
            {
                // Total Scanner
                var counterScannerGeral = new Counter(CounterType.ScannerGeral);
                // ScannerGeral receives the same TotalImpressions value that the Printer counter
                // gets as Total below, and only Total is set on it.
                counterScannerGeral.Total = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:TotalImpressions", nsMgrDD).InnerText);
                
                Statistic.AddCounter(this._printerDevice, counterScannerGeral);

                // Total Printers
                var counterImpressions = new Counter(CounterType.Printer);
                // The three values are parsed as Int32, so text such as 1500 is accepted, but
                // decimal text such as 1500.5 throws.
                counterImpressions.Total = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:TotalImpressions", nsMgrDD).InnerText);
                counterImpressions.Mono = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:MonochromeImpressions", nsMgrDD).InnerText);
                counterImpressions.Color = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:ColorImpressions", nsMgrDD).InnerText);

                Statistic.AddCounter(this._printerDevice, counterImpressions);
            }
        }

        #endregion

        #region Supplies

        /// <summary>
        /// Runs in phases whose order matters. First it lists the descriptions, then it reads
        /// colorant index and name, then capacity, type, level and unit. After that it works out
        /// the part number and remaining level, then the SNMP serial numbers, and last the XML
        /// overlay. The overlay depends on Type and ColorantValue already being normalized, and on
        /// Level and MaxCapacity having been read.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // SNMP table rows are numbered from 1; index walks them until a read fails or returns
            // an empty description.
            var index = 1;

            while (true)
            {
                var supply = new Supply();

                // Any exception from the SNMP read ends the enumeration quietly, keeping the
                // supplies already added; the end of the table and an unreachable device look the
                // same here.
                try
                {
                    // Salva a descrição do toner
                    var controlID = SnmpHelper.GetResponse(this.oIDDescriptionInitial + index.ToString(), this._printerDevice);

                    // Plain string responses are used as they are, and OctetString responses are
                    // converted through hexToString first; both then get the same character
                    // replacement.
                    if (controlID is string)
                    {
                        supply.Description = controlID.ToString();
                        //Os works estão vindo desta maneira. É mais fácil e rápido modificar aqui
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // Fim

                    }
                    else if (controlID is OctetString)
                    {
                        if ((controlID as OctetString) != null)
                        {
                            // As descrições dos impressoras estão vindo em hexadecimal, serão convertidas

                            supply.Description = this.hexToString(controlID);


                        }
                        //Os works estão vindo desta maneira. É mais fácil e rápido modificar aqui
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // Fim
                    }

                }

                catch
                {
                    break;
                }

                // An empty description also ends the scan, so a row with an empty description
                // hides every row after it.
                if (supply.Description.Length == 0)
                {
                    break;
                }

                // Later phases address the supply at list position i as table row i+1. This lines
                // up with the rows read here only when SuppliesList holds exactly the supplies
                // added by this loop, in order.
                Statistic.AddSupply(_printerDevice, supply);

                index++;
            }

            // Column 3 of the supplies table gives each supply's row in the colorant table; a
            // value of 0 is treated in the next phase as having no colorant row.
            var pptmarkerColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // ClientControlID records the OID of this row's description column (column 6),
                // built from the same row number i+1.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(pptmarkerColorantIndex + Convert.ToString(i + 1), this._printerDevice);

                // Preenche o mapeamento
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);

            }

            // Colorant names are read from the colorant table, keyed by the ColorantIndex read
            // above rather than by list position.
            var pptmarkerColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (var i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                var supply = this._printerDevice.SuppliesList[i];
                // Both branches reduce the text to black, cyan, magenta, yellow or NoApply,
                // accepting English, Spanish and Portuguese words. Checks run in order, so a
                // description such as "Black and cyan kit" becomes black, and "Cyan ink cartridge"
                // becomes cyan.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") ||
                     supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo")
                  || supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";
                }
                else
                {
                    // If the colorant read throws, the empty catch leaves ColorantValue unchanged
                    // and moves on to the next supply.
                    try
                    {
                        // The raw colorant name is trimmed and then replaced by its normalized
                        // name: " yellow " becomes yellow, and "photo gray", which holds none of
                        // the keywords, becomes NoApply.
                        supply.ColorantValue = SnmpHelper.GetResponse(pptmarkerColorantValue + supply.ColorantIndex.ToString(), this._printerDevice).ToString().Trim();
                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro")
                   || supply.ColorantValue.ToLower().Contains("preto"))
                            supply.ColorantValue = "black";
                        else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                            supply.ColorantValue = "cyan";
                        else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                            supply.ColorantValue = "magenta";
                        else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo")
                    || supply.ColorantValue.ToLower().Contains("amarelo"))
                            supply.ColorantValue = "yellow";
                        else
                            supply.ColorantValue = "NoApply";
                    }
                    catch
                    {
                    }
                }
            }

            // Columns 8, 9, 5 and 7 of the same supplies table: maximum capacity, current level,
            // supply type and unit, each read for row i+1.
            var pptmarkerMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var pptmarkerLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var pptmarkerType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var pptmarkerSensorUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // Nothing in this loop catches exceptions, so if GetResponseInt32 throws,
                // LoadSuppliesList ends here and every later phase is skipped.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(pptmarkerMaxCapacity + Convert.ToString(i + 1), this._printerDevice);
                // The raw SNMP type number is cast straight to SupplyType; the XML overlay later
                // compares this value with the type it builds from each consumable.
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(pptmarkerType + Convert.ToString(i + 1), this._printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(pptmarkerLevel + Convert.ToString(i + 1), this._printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(pptmarkerSensorUnit + Convert.ToString(i + 1), this._printerDevice);
            }

            // For each supply: derive a part number from the description, replace MaxCapacity from
            // a fixed table when the part number is listed, then set StatusRemain.
            foreach (var supply in this._printerDevice.SuppliesList)
            {
                try
                {
                    //seleciona a descrição do suprimento
                    var lastSpaceInTank = supply.Description.LastIndexOf(" ");
                    // Takes the text after the last space. For example, "Black Cartridge Q2612A"
                    // (22 characters) has its last space at 15, so Substring(15, 7) gives "
                    // Q2612A", which is trimmed to "Q2612A". With no space, LastIndexOf returns
                    // -1, Substring throws, and the catch sets an empty part number.
                    var tamanhoToner = supply.Description.Length - lastSpaceInTank;
                    // The regex is not anchored, but the exact length check of six makes the whole
                    // token fit it: two non-space characters, three digits, one non-space.
                    // "Q2612A" passes, while "Q2612AB" and "(Q2612A)" fail on length.
                    var partNumber = supply.Description.Substring(lastSpaceInTank, tamanhoToner).Trim();


                    // Verifica se tem alguma sigla XXXXXX (seis caraceters alfanumericos) pois há este part number na descrição
                    Regex checkregex = new Regex(@"\S\S\d\d\d\S");

                    //Verifica se o partNumber que foi pego na posição da descrição casa com o regex e se o tamanho é maior que 5 (caso de (show unit number))
                    if (checkregex.IsMatch(partNumber) && partNumber.Length == 6)
                    {
                        //adiciona o partnumber no supply
                        supply.PartNumber = partNumber;
                    }
                    else
                        //Caso não for a regra, informa vazio.
                        supply.PartNumber = "";
                }
                catch
                {
                    // Any failure in the extraction leaves an empty part number, which skips the
                    // capacity table below.
                    supply.PartNumber = "";
                }
                //Caso tiver um PartNumber, informa o tamanho do tanque. Faço isto pois não há como saber o tamanho do toner pelo SNMP
                if (supply.PartNumber.Length > 0)
                    switch (supply.PartNumber.ToLower())
                    {

                        // Replaces the SNMP capacity only for the part numbers listed here,
                        // matched case-insensitively through ToLower; any other part number keeps
                        // the value read from SNMP. Continuing the example, "Q2612A" becomes
                        // q2612a and gets MaxCapacity 2000.
                        case "c4127x":
                            {
                                supply.MaxCapacity = 10000;
                                break;
                            }
                        case "q1338a":
                            {
                                supply.MaxCapacity = 12000;
                                break;
                            }
                        case "c8061x":
                            {
                                supply.MaxCapacity = 10000;
                                break;
                            }
                        case "c8061a":
                            {
                                supply.MaxCapacity = 6000;
                                break;
                            }
                        case "c7115a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }
                        case "q2612a":
                            {
                                supply.MaxCapacity = 2000;
                                break;
                            }
                        case "c4092a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }

                        case "q2624a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }
                        case "q5949a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }

                        case "c7115x":
                            {
                                supply.MaxCapacity = 3500;
                                break;
                            }
                        case "q2613a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }

                        case "q2613x":
                            {
                                supply.MaxCapacity = 4000;
                                break;
                            }

                        case "q5949x":
                            {
                                supply.MaxCapacity = 6000;
                                break;
                            }


                        case "q7553a":
                            {
                                supply.MaxCapacity = 3000;
                                break;
                            }


                        case "q7553x":
                            {
                                supply.MaxCapacity = 7000;
                                break;
                            }

                        case "c4096a":
                            {
                                supply.MaxCapacity = 5000;
                                break;
                            }
                        case "q2610a":
                            {
                                supply.MaxCapacity = 6000;
                                break;
                            }

                        case "q6511a":
                            {
                                supply.MaxCapacity = 6000;
                                break;
                            }

                        case "q6511x":
                            {
                                supply.MaxCapacity = 12000;
                                break;
                            }

                        case "q7551a":
                            {
                                supply.MaxCapacity = 6500;
                                break;
                            }


                        case "q7551x":
                            {
                                supply.MaxCapacity = 13000;
                                break;
                            }

                        case "c3906a":
                            {
                                supply.MaxCapacity = 2500;
                                break;
                            }

                        case "ce255a":
                            {
                                supply.MaxCapacity = 6000;
                                break;
                            }


                        case "ce255x":
                            {
                                supply.MaxCapacity = 12000;
                                break;
                            }

                        case "cc530a":
                            {
                                supply.MaxCapacity = 3500;
                                break;
                            }

                        case "cc531a":
                            {
                                supply.MaxCapacity = 2800;
                                break;
                            }

                        case "cc532a":
                            {
                                supply.MaxCapacity = 2800;
                                break;
                            }

                        case "cc533a":
                            {
                                supply.MaxCapacity = 2800;
                                break;
                            }
                        case "ce505a":
                            {
                                supply.MaxCapacity = 2300;
                                break;
                            }
                        case "ce505x":
                            {
                                supply.MaxCapacity = 6500;
                                break;
                            }
                    }

                // Calcula Nível
                if (supply.Unit == 19) // Quando vem esse valor do Unit, significa que é uma porcentagem, e não em C.C.
                {
                    // Unit 19 is the percent unit, so Level is already the remaining percentage
                    // and is copied directly: Level 45 gives StatusRemain 45.
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    // CalcStatusSupply runs after the capacity table, so any MaxCapacity
                    // replacement is already in place when it is called.
                    supply.CalcStatusSupply();
                }
            }

            // Serial numbers from SNMP are read by row i+1; the XML overlay below may replace them
            // again.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }
           
            // An exception anywhere in the overlay, such as a missing dd element or a MaxCapacity
            // of zero in the division, is swallowed. It stops the remaining consumables from being
            // processed, while supplies already updated keep their changes.
            try
            {
                var nsMgrCCDyn = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);

                nsMgrCCDyn.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                var nsMgrConsumableDD = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsMgrConsumableDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                // Each ConsumableInfo element becomes a temporary Supply that serves only as a
                // match key and value carrier; it is not added to the device.
                foreach (XmlNode supply in this.xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsMgrCCDyn))
                {
                    var consumableInfo = new Supply();
                    var consumableType = supply.SelectSingleNode("dd:ConsumableTypeEnum", nsMgrConsumableDD).InnerText;
                    consumableInfo.Description = consumableType;
                    // Only type text containing "ink" sets SupplyType.InkCartridge; any other
                    // consumable keeps the Type that a new Supply starts with.
                    if (consumableType.ToLower().Contains("ink"))
                        consumableInfo.Type = SupplyType.InkCartridge;
                    // Elements whose type contains "print" skip serial, product number and color,
                    // so no colorant is set for them to match on.
                    if (!consumableType.ToLower().Contains("print"))//print head
                    {
                        consumableInfo.SerialNumber = supply.SelectSingleNode("dd:SerialNumber", nsMgrConsumableDD).InnerText;
                        consumableInfo.PartNumber = supply.SelectSingleNode("dd:ProductNumber", nsMgrConsumableDD).InnerText; ;
                        var consumableColor = supply.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsMgrConsumableDD).InnerText.ToLower();
                        // Icon labels k, c, m and y map to capitalized color names; any other
                        // label leaves ColorantValue unset.
                        switch (consumableColor)
                        {
                            case "k":
                                consumableInfo.ColorantValue = "Black";
                                break;
                            case "c":
                                consumableInfo.ColorantValue = "Cyan";
                                break;
                            case "m":
                                consumableInfo.ColorantValue = "Magenta";
                                break;
                            case "y":
                                consumableInfo.ColorantValue = "Yellow";
                                break;
                        }
                    }
                    // A consumable updates every supply whose Type and colorant both match. Colors
                    // are compared in lower case so that "Black" from the XML equals "black" from
                    // the SNMP phases.
                    foreach (Supply supplyLevel in _printerDevice.SuppliesList)
                    {
                        if (supplyLevel.Type == consumableInfo.Type && supplyLevel.ColorantValue.ToLower() == consumableInfo.ColorantValue.ToLower())
                        {
                            supplyLevel.SerialNumber = consumableInfo.SerialNumber;
                            supplyLevel.PartNumber = consumableInfo.PartNumber;
                            // The remaining percentage is Level scaled against the current
                            // MaxCapacity; for example, Level 65 and MaxCapacity 130 give 50. It
                            // has to be computed before MaxCapacity is overwritten on the next
                            // line.
                            supplyLevel.StatusRemain = Convert.ToInt32((supplyLevel.Level * 100) / supplyLevel.MaxCapacity);
                            //Colocando esse código por que não há outra forma de buscar o maxcapacity pelo WS
                            supplyLevel.MaxCapacity = -2;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads a serial number for table row supplyID from a vendor OID built by appending the
        /// row and ".0", and drops the first two characters of the returned text. Any exception,
        /// including a response shorter than two characters, yields an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", this._printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }

        #endregion
    }
}
