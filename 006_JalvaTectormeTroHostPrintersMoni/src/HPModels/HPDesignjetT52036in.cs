/*
 * Gathers usage counters and supply status for one printer model from SNMP and from two XML
 * documents that the device returns when the object is constructed. LoadCountersList takes the
 * print total from SNMP. For each product-usage subunit it builds a raw counter from the
 * monochrome and color counts, and a Printer counter from A4-equivalent values. LoadSuppliesList
 * walks the Printer MIB supplies table, fills colorant, capacity, type, level, unit, part number
 * and serial number, then lets the consumable-configuration XML override serial, part number and
 * remaining percentage on matching supplies. All results land on the shared PrinterDevice.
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
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Uses members inherited from HPStatistics (_printerDevice, OIDGeneral, oIDDescriptionInitial
    /// and hexToString) and overrides only the counter and supply loaders.
    /// </summary>
    internal class HPDesignjetT52036in : HPStatistics
    {

        #region Atributos

        /// <summary>
        /// Holds the product-usage XML; LoadCountersList reads its PrinterSubunit elements,
        /// including their A4EquivalentImpressions children.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Holds the consumable-configuration XML; only the final overlay phase of LoadSuppliesList
        /// reads it.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        #endregion

        #region Construtores

        /// <summary>
        /// The two documents are fetched once here, so both loaders work from the same snapshot
        /// taken at construction. _printerDevice is set before HPXmlHelper is built from it.
        /// </summary>
        public HPDesignjetT52036in(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }
        
        #endregion 

        #region Counters

        /// <summary>
        /// Adds a TotalPrinted counter from SNMP and then two counters for each PrinterSubunit.
        /// Nothing here catches exceptions, so a missing element or text that does not parse stops
        /// the method after the counters already added.
        /// </summary>
        public override void LoadCountersList()
        {
            // One manager per prefix over the same name table: pudyn is used for the top-level
            // selection, and dd for every child query inside a subunit.
            var nsMgr = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsMgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nsMgrDD = new XmlNamespaceManager(this.xmlDoc.NameTable);
            nsMgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Total Printed Impressions
            var countergeral = new Counter(CounterType.TotalPrinted) { Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice) };
            Statistic.AddCounter(this._printerDevice, countergeral);

            // With no PrinterSubunit element, only the SNMP total is recorded.
            foreach (XmlNode printerSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsMgr))
            {
                // Total Scanner
                var counterScannerGeral = new Counter(CounterType.ScannerGeral);
                // The raw monochrome and color counts are integers parsed with Convert.ToInt32, so
                // decimal text here throws FormatException.
                counterScannerGeral.Mono = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:MonochromeImpressions", nsMgrDD).InnerText);
                counterScannerGeral.Color = Convert.ToInt32(printerSubunit.SelectSingleNode("dd:ColorImpressions", nsMgrDD).InnerText);
                // Total is the sum of the raw counts rather than a value read from the device: 800
                // mono and 200 color give 1000.
                counterScannerGeral.Total = counterScannerGeral.Mono + counterScannerGeral.Color;

                Statistic.AddCounter(this._printerDevice, counterScannerGeral);

                // Total Printers
                var counterImpressions = new Counter(CounterType.Printer);
                

                // The Printer counter takes its values from the A4EquivalentImpressions child.
                // They are parsed as double with the invariant culture, so "." is the decimal
                // separator whatever the host locale, and the int cast then truncates: "1234.7"
                // becomes 1234. Total is read directly, not summed, so after truncation it need
                // not equal Mono + Color.
                counterImpressions.Total = (int)double.Parse(printerSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsMgrDD).InnerText, CultureInfo.InvariantCulture);
                counterImpressions.Mono = (int)double.Parse(printerSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsMgrDD).InnerText, CultureInfo.InvariantCulture);
                counterImpressions.Color = (int)double.Parse(printerSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsMgrDD).InnerText, CultureInfo.InvariantCulture);

                Statistic.AddCounter(this._printerDevice, counterImpressions);
            }
        }

        #endregion

        #region Supplies

        /// <summary>
        /// Phases run in a fixed order: list descriptions, read colorant index and name, read
        /// capacity, type, level and unit, then work out the part number and remaining level, then
        /// read SNMP serial numbers, and last apply the XML overlay. The overlay depends on Type
        /// and ColorantValue being normalized and on Level and MaxCapacity being filled by the
        /// earlier phases.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Rows of the SNMP supplies table start at 1.
            var index = 1;

            while (true)
            {
                var supply = new Supply();

                // A failed SNMP read is taken as the end of the table; the supplies found so far
                // are kept.
                try
                {
                    // Salva a descrição do toner
                    var controlID = SnmpHelper.GetResponse(this.oIDDescriptionInitial + index.ToString(), this._printerDevice);

                    // String responses are used as they are, OctetString responses go through
                    // hexToString, and both then get the same character replacement.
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

                // An empty description ends the enumeration, so every row after it is ignored.
                if (supply.Description.Length == 0)
                {
                    break;
                }

                // The later loops treat list position i as table row i+1. That holds only while
                // SuppliesList contains exactly the supplies added here, in the same order.
                Statistic.AddSupply(_printerDevice, supply);

                index++;
            }

            // Column 3 of the supplies table holds each supply's colorant-table row; 0 sends the
            // supply to the description keyword check in the next loop.
            var pptmarkerColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // ClientControlID is set to the OID of this row's description column, column 6.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(pptmarkerColorantIndex + Convert.ToString(i + 1), this._printerDevice);

                // Preenche o mapeamento
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);

            }

            // Colorant names are looked up by ColorantIndex, not by list position.
            var pptmarkerColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (var i = 0; i < this._printerDevice.SuppliesList.Count; i++)
            {
                var supply = this._printerDevice.SuppliesList[i];
                // Both branches end in one of black, cyan, magenta, yellow or NoApply, with
                // English, Spanish and Portuguese keywords. The first match wins, so "Black and
                // cyan kit" becomes black, and "Magenta cartridge" becomes magenta.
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
                    // A failed colorant lookup is swallowed and ColorantValue is left unchanged
                    // for that supply.
                    try
                    {
                        // The raw name is trimmed and replaced by its normalized form; for
                        // instance " cyan " gives cyan and "light gray" gives NoApply.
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

            // Columns 8, 9, 5 and 7 of the supplies table: maximum capacity, level, type and unit,
            // read per row i+1.
            var pptmarkerMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var pptmarkerLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var pptmarkerType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var pptmarkerSensorUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (var i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                // No catch surrounds these reads; if GetResponseInt32 throws, the method ends here
                // and later phases do not run.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(pptmarkerMaxCapacity + Convert.ToString(i + 1), this._printerDevice);
                // The numeric type from SNMP is cast directly to SupplyType, and the overlay later
                // compares it with the type derived from the XML.
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(pptmarkerType + Convert.ToString(i + 1), this._printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(pptmarkerLevel + Convert.ToString(i + 1), this._printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(pptmarkerSensorUnit + Convert.ToString(i + 1), this._printerDevice);
            }

            // Per supply: extract a part number, replace MaxCapacity when that part number is
            // listed, then compute StatusRemain.
            foreach (var supply in this._printerDevice.SuppliesList)
            {
                try
                {
                    //seleciona a descrição do suprimento
                    var lastSpaceInTank = supply.Description.LastIndexOf(" ");
                    var tamanhoToner = supply.Description.Length - lastSpaceInTank;
                    // The part number is the text after the last space. "Cyan Cartridge Q7551X"
                    // has 21 characters and its last space at 14, so Substring(14, 7) returns "
                    // Q7551X", trimmed to "Q7551X". Without a space, LastIndexOf gives -1,
                    // Substring throws, and the catch sets an empty part number.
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
                    // An empty part number makes the capacity switch below do nothing.
                    supply.PartNumber = "";
                }
                //Caso tiver um PartNumber, informa o tamanho do toner. Faço isto pois não há como saber o tamanho do toner pelo SNMP
                if (supply.PartNumber.Length > 0)
                    switch (supply.PartNumber.ToLower())
                    {

                        // Listed part numbers replace the SNMP capacity after lower-casing, and
                        // unlisted ones keep it; for example, "Q7551X" matches q7551x and sets
                        // MaxCapacity to 13000.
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

                // Calcula nivel do toner
                if (supply.Unit == 19) // Quando vem esse valor do Unit, significa que é uma porcentagem, e não em C.C.
                {
                    // With unit 19 (percent), Level is already a percentage and becomes
                    // StatusRemain unchanged: Level 70 gives 70.
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    // This call comes after the capacity switch, so it sees any replaced
                    // MaxCapacity.
                    supply.CalcStatusSupply();
                }
            }

            // SerialNumber
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // SNMP serial numbers are filled for every row here; the XML overlay may overwrite
                // them for matching supplies.
                _printerDevice.SuppliesList[i].SerialNumber = this.GetSerialNumberFromSupply(i + 1);
            }

            // Nivel, PN(Por outra via, para esse modelo)

            try
            {
                // Any exception in this overlay, for example a missing dd element or a MaxCapacity
                // of zero in the division, is caught by the empty catch below. The remaining
                // consumables are then skipped, and earlier updates are kept.
                var nsMgrCCDyn = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);

                nsMgrCCDyn.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                var nsMgrConsumableDD = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
                nsMgrConsumableDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                // Each ConsumableInfo builds a throwaway Supply holding the values to copy and the
                // Type and color to match on; it is never added to the device.
                foreach (XmlNode supply in this.xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsMgrCCDyn))
                {
                    var consumableInfo = new Supply();
                    var consumableType = supply.SelectSingleNode("dd:ConsumableTypeEnum", nsMgrConsumableDD).InnerText;
                    consumableInfo.Description = consumableType;
                    // Only type text containing "ink" sets InkCartridge; other consumables keep
                    // the default Type of a new Supply.
                    if (consumableType.ToLower().Contains("ink"))
                        consumableInfo.Type = SupplyType.InkCartridge;
                    // Types containing "print" get no serial, product number or color.
                    if (!consumableType.ToLower().Contains("print"))//print head
                    {
                        consumableInfo.SerialNumber = supply.SelectSingleNode("dd:SerialNumber", nsMgrConsumableDD).InnerText;
                        consumableInfo.PartNumber = supply.SelectSingleNode("dd:ProductNumber", nsMgrConsumableDD).InnerText; ;
                        var consumableColor = supply.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsMgrConsumableDD).InnerText.ToLower();
                        // Labels k, c, m and y give capitalized color names; other labels leave
                        // ColorantValue unset.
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
                    // Every supply with the same Type and the same color, compared in lower case,
                    // is updated; the lower-casing lets "Cyan" from the XML equal "cyan" from the
                    // SNMP phases.
                    foreach (Supply supplyLevel in _printerDevice.SuppliesList)
                    {
                        if (supplyLevel.Type == consumableInfo.Type && supplyLevel.ColorantValue.ToLower() == consumableInfo.ColorantValue.ToLower())
                        {
                            supplyLevel.SerialNumber = consumableInfo.SerialNumber;
                            supplyLevel.PartNumber = consumableInfo.PartNumber;
                            // The percentage is computed from Level and MaxCapacity before
                            // MaxCapacity is overwritten on the next line; for example, Level 30
                            // and MaxCapacity 120 give 25.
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
        /// Builds a vendor OID from supplyID plus ".0", reads it, and returns the text without its
        /// first two characters. Any exception, including a response shorter than two characters,
        /// returns an empty string.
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
