/*
 * Collects page counters and supply data for one printer by combining a product-usage XML document
 * with SNMP queries. The constructor fetches the XML once and keeps it in xmlDoc, so
 * LoadCountersList reads a snapshot taken at construction time. LoadSuppliesList works over SNMP
 * only and builds the supply list in passes that must run in order. The first pass reads
 * descriptions. Later passes add colorant, capacity, level and unit, then unit scaling,
 * part-number capacities and status, and last the serial numbers. Every pass after the first
 * addresses a supply by its list index plus one as its SNMP position.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Devices.SuppliesMonitoring;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Linq;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetProX551dw : HPStatistics
    {
        /// <summary>
        /// Usage XML fetched once by the constructor. Every XPath in LoadCountersList runs against
        /// this document, so the counters show the device state at construction, not at call time.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPOfficeJetProX551dw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            // _printerDevice has to be assigned first because the helper is built from it. The
            // second argument is passed as null.
            HPXmlHelper hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            // Both managers share the document's name table. pudyn qualifies the top-level usage
            // elements and dd qualifies the dictionary elements inside each subunit, so each XPath
            // below has to use the manager that defines its prefix.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            #region Total
            Counter countTemp = new Counter(CounterType.GeneralCounter);
            // The overall counter comes from SNMP rather than the XML, and it is added even when
            // the query returns zero.
            countTemp.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, countTemp);
            #endregion Total

            #region Printer
            // One pass per PrinterSubunit element. If there is none, only the general counter is
            // recorded.
            XmlNodeList printerSubUnitList = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr);
            foreach (XmlNode node in printerSubUnitList)
            {
                #region TotalEquivalentImpressions
                countTemp = new Counter(CounterType.TotalEquivalentImpressions);
                // A4-equivalent values are parsed as doubles with the invariant culture, so a '.'
                // decimal separator works on any locale, and the int cast then truncates toward
                // zero: "1234.7" becomes 1234. If an element is missing, SelectSingleNode returns
                // null, the InnerText access throws, and the rest of the method does not run.
                countTemp.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countTemp.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countTemp.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, countTemp);

                countTemp = new Counter(CounterType.TotalImpressions);
                countTemp.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                countTemp.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                // Total is derived here rather than read. For example, 300 mono plus 120 color
                // gives 420.
                countTemp.Total = countTemp.Color + countTemp.Mono;
                Statistic.AddCounter(_printerDevice, countTemp);
                #endregion

                countTemp = new Counter(CounterType.DuplexImpressions);
                // Duplex sheets are stored in Total only. Mono and Color keep whatever the Counter
                // constructor sets.
                countTemp.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgr2).InnerText);
                Statistic.AddCounter(_printerDevice, countTemp);
            }
            #endregion Printer
        }

        public override void LoadSuppliesList()
        {
            #region Supply General Info
            // pos is the 1-based SNMP supply position appended to oIDDescriptionInitial. Discovery
            // continues until a query throws or yields an empty description.
            int pos = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    object retorno = SnmpHelper.GetResponse(oIDDescriptionInitial + pos.ToString(), _printerDevice);
                    // A plain string is used as returned, and an OctetString goes through
                    // hexToString. Both branches then replace the characters '?' and '‡' with 'ç'
                    // and 'Æ' with 'ã'.
                    if (retorno is String)
                    {
                        supply.Description = retorno.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (retorno is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (retorno as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(retorno);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Any exception from the query ends discovery. Supplies already added stay in
                    // the list.
                    break;
                }
                if (supply.Description.Length == 0)
                {
                    break;
                }
                else
                {
                    // Supplies are added in position order, which lets the later loops pair list
                    // index i with SNMP position i + 1.
                    Statistic.AddSupply(_printerDevice, supply);
                }
                pos++;
            }

            String oIDTempDescriptionColorant = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];

                // A ColorantIndex of 0 makes the next loop classify the supply from its
                // description. ClientControlID stores an OID string for this same position,
                // without the leading dot.
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(oIDTempDescriptionColorant + Convert.ToString(i + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            String oIDTempDescriptionColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // Both branches reduce a name to black, cyan, magenta, yellow or NoApply. They do
                // this by case-insensitive substring checks on English, Spanish and Portuguese
                // words, tested in this order, so "Cartucho Preto" becomes black. A name that
                // contains both "black" and "cyan" ends up as black.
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
                        supply.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // With a non-zero index, the colorant name is read from a second table
                        // keyed by ColorantIndex instead of by list position. If the query or
                        // ToString throws, the empty catch leaves ColorantValue as it was.
                        supply.ColorantValue = (SnmpHelper.GetResponse(oIDTempDescriptionColorantValue + supply.ColorantIndex.ToString(), _printerDevice)).ToString().Trim();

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
                            supply.ColorantValue = "NoApply";
                    }
                    catch
                    {
                    }
                }
            }
            #endregion Supply General Info

            #region Supply

            String oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            String oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            String oIDTypeOfSupply = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            String oIDMaintenanceKitType = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];

                // Capacity, type, level and unit are read from the same row position as the
                // description, i + 1. Type is the returned integer cast directly to SupplyType.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDTypeOfSupply + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(oIDLevel + Convert.ToString(i + 1), _printerDevice);

                supply.Unit = SnmpHelper.GetResponseInt32(oIDMaintenanceKitType + Convert.ToString(i + 1), _printerDevice);
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Unit 13 multiplies both values by 2.5 and rounds to even: level 400 becomes
                // 1000, and capacity 801 gives 2002.5, which becomes 2002. If Convert.ToInt32
                // overflows, the empty catch leaves that value unscaled.
                if (supply.Unit == 13)
                {
                    try
                    {
                        double temp = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                        supply.MaxCapacity = Convert.ToInt32(temp);
                    }
                    catch { }
                    try
                    {
                        double temp = Convert.ToDouble(supply.Level) * 2.5;
                        supply.Level = Convert.ToInt32(temp);
                    }
                    catch { }
                }
                else if (supply.Unit == 18)
                {
                    // Unit 18 divides by 2612.464 and rounds. For example, 26124640 becomes 10000.
                    double temp = Convert.ToDouble(supply.MaxCapacity) / 2612.464;
                    supply.MaxCapacity = Convert.ToInt32(temp);

                    temp = Convert.ToDouble(supply.Level) / 2612.464;
                    supply.Level = Convert.ToInt32(temp);
                }
                else if (supply.Unit == 19)
                {
                    // A recognised part number below can still overwrite this -2. Unit 19 also
                    // decides how StatusRemain is set at the end of this loop.
                    supply.MaxCapacity = -2;
                }

                #region PartNumber

                try
                {
                    // The part number is the last space-separated word of the description. It is
                    // kept only if it is six characters long and matches two non-space characters,
                    // three digits and one non-space character, so "... HP CE255X" gives CE255X.
                    // With no space, LastIndexOf returns -1, Substring throws on the negative
                    // start, and the catch sets an empty part number.
                    int iniPosition = supply.Description.LastIndexOf(" ");
                    int length = supply.Description.Length - iniPosition;
                    String partNumberTemp = supply.Description.Substring(iniPosition, length).Trim();
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    if (r.IsMatch(partNumberTemp) && partNumberTemp.Length == 6)
                    {
                        supply.PartNumber = partNumberTemp;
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
                    // Listed part numbers, compared in lower case, replace MaxCapacity with a
                    // fixed figure. Codes not listed keep the SNMP value or the scaled value.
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
                #endregion

                // Status is settled only after all capacity and level adjustments for this supply.
                // Unit 19 copies Level straight into StatusRemain, and every other unit calls
                // CalcStatusSupply.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;    
                }
                else
	            {
                    supply.CalcStatusSupply();
                }
                
            }
            #endregion Supply
            #region Serial Number
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {

                // Serial numbers are queried for positions 1 to Count. This pass also sets
                // MaxCapacity to -2 on every supply, replacing the capacities assigned earlier,
                // after CalcStatusSupply has already run on them.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
                _printerDevice.SuppliesList[i].MaxCapacity = -2;
            }

            #endregion Serial Number
        }

        /// <summary>
        /// Queries the serial-number OID built from the 1-based supplyID and drops the first two
        /// characters of the reply. Any failure, including a reply shorter than two characters,
        /// returns an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." +
                    supplyID.ToString() + ".0", _printerDevice)).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }


    }
}
