/*
 * Fills the device's supply list from SNMP, then adds part and serial numbers cut out of the
 * printer's supplies status web page. The first pass walks description rows from 1 upward and adds
 * one supply per row until a read fails or a description comes back empty. Later passes walk
 * _printerDevice.SuppliesList and read SNMP row xIndex + 1 for position xIndex, so they rely on
 * that list holding the supplies in row order. Colorant index and name, capacity, type, level and
 * unit come next, and the four colour cartridges get fixed capacities from their description text.
 * The HTML is fetched once and searched per colour, and counters come from the base class
 * unchanged.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Extensions;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    using Business = JalvaTec.tormeTro.Host.Business;
    /// <summary>
    /// Relies on SamsungStatistics for _printerDevice, oIDDescriptionInitial, hexToString and
    /// counter loading; only supply loading and the status page URL belong to this class.
    /// </summary>
    public class SamsungCLP350 : SamsungStatistics
    {
        #region Variables
        /// <summary>
        /// Absolute URL of the supplies status page, set once in the constructor and fetched in the
        /// last pass of LoadSuppliesList.
        /// </summary>
        string _urlSuppliesStatus;
        #endregion Variables

        /// <summary>
        /// Stores the device that every SNMP call uses and builds the page URL from
        /// IpAddressResolved, over plain HTTP with a fixed path.
        /// </summary>
        public SamsungCLP350(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
            _urlSuppliesStatus = "http://" + pd.IpAddressResolved + "/Information/supplies_status.htm";
        }

        /// <summary>
        /// The passes must run in this order: colorant names need the colorant indexes, the HTML
        /// switch needs the names, and every pass needs the supplies added by the first loop. All
        /// SNMP fields are set before the scrape starts, so a scrape failure leaves them in place.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Description column prefix from the base class; the row number is appended as text,
            // so row 1 reads prefix + "1".
            string snmpOidSupplyDescriptionString = oIDDescriptionInitial;
            int suppliesIndex = 1;

            // Exits only through a break: a read that throws or a description that comes back
            // empty ends the walk, and no row after that point is added.
            while (true)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply _supply = new Business.Supplies.Supply();

                try
                {
                    object aux = SnmpHelper.GetResponse(snmpOidSupplyDescriptionString + suppliesIndex.ToString(), _printerDevice);

                    // A string response is used as it is and an OctetString goes through
                    // hexToString; any other response type leaves Description as the new Supply
                    // initialised it.
                    if (aux is string)
                    {
                        _supply.Description = aux.ToString();

                        // Both branches apply the same replacements, so '?' and '‡' become 'ç' and
                        // 'Æ' becomes 'ã' whichever type the printer returned.
                        _supply.Description = _supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (aux is OctetString)
                    {
                        if (aux as OctetString != null)
                        {
                            _supply.Description = hexToString(aux);
                        }

                        _supply.Description = _supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // The exception is swallowed: supplies already added stay on the device and
                    // the later passes work on them.
                    break;
                }

                // An empty description counts as the end of the table, and that supply is not
                // added.
                if (_supply.Description.Length == 0)
                {
                    break;
                }

                // Only supplies with a non-empty description are added; suppliesIndex then moves
                // on to the next SNMP row.
                Statistic.AddSupply(_printerDevice, _supply);
                suppliesIndex++;
            }

            // Colorant index column; position xIndex reads row xIndex + 1, so position 0 reads
            // .1.3.6.1.2.1.43.11.1.1.3.1.1.
            string snmpOidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                _printerDevice.SuppliesList[xIndex].ColorantIndex = SnmpHelper.GetResponseInt32(snmpOidColorantIndex + Convert.ToString(xIndex + 1), _printerDevice);
            }

            string snmpOidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                // Index 0 names no colorant, so no lookup is made; the placeholder "NoApply"
                // matches no case of the HTML switch, and the supply gets no part or serial
                // number.
                if (_supply.ColorantIndex == 0)
                {
                    _supply.ColorantValue = "NoApply";
                }
                else
                {
                    // The lookup uses the colorant index, not the supply row: ColorantIndex 2
                    // reads .1.3.6.1.2.1.43.12.1.1.4.1.2 whatever the supply's position.
                    _supply.ColorantValue = SnmpHelper.GetResponse(snmpOidColorantValue + _supply.ColorantIndex.ToString(), _printerDevice).ToString();

                    // An empty name is filled from the description by testing "yellow", then
                    // "magenta", then "black", ignoring case. Cyan is not tested, and a
                    // description with none of these words keeps the empty name, which no HTML
                    // case matches.
                    if (_supply.ColorantValue == "")
                    {
                        if (_supply.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            _supply.ColorantValue = "Yellow";
                        }
                        else if (_supply.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            _supply.ColorantValue = "Magenta";
                        }
                        else if (_supply.Description.ToLower().IndexOf("black") > -1)
                        {
                            _supply.ColorantValue = "Black";
                        }
                    }
                }
            }

            // Column prefixes for this pass, each completed with row xIndex + 1: 8 capacity, 9
            // level, 5 type, 7 unit.
            string snmpOidSupplyMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string snmpOidSupplyLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string snmpOidSupplyTypeString = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string snmpOidSupplyUnity = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            
            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];
                
                // Fixed capacities are black 4000 and cyan, magenta and yellow 2000. The tests run
                // in this order and the first substring match wins; for example "Black Color
                // Cartridge" lowercases, matches the first test, and no capacity is read from the
                // printer.
                if (_supply.Description.ToLower().IndexOf("black color cartridge") > -1)
                {
                    _supply.MaxCapacity = 4000;
                }
                else if (_supply.Description.ToLower().IndexOf("cyan color cartridge") > -1)
                {
                    _supply.MaxCapacity = 2000;
                }
                else if (_supply.Description.ToLower().IndexOf("magenta color cartridge") > -1)
                {
                    _supply.MaxCapacity = 2000;
                }
                else if (_supply.Description.ToLower().IndexOf("yellow color cartridge") > -1)
                {
                    _supply.MaxCapacity = 2000;
                }
                else
                {
                    // Every other supply reads its capacity from column 8 of its own row.
                    _supply.MaxCapacity = (int)SnmpHelper.GetResponseInt32(snmpOidSupplyMaxCapacity + Convert.ToString(xIndex + 1), _printerDevice);
                }

                // The integer from column 5 is cast straight to SupplyType; a value with no enum
                // member is kept as that number.
                _supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(snmpOidSupplyTypeString + Convert.ToString(xIndex + 1), _printerDevice);
                _supply.Level = SnmpHelper.GetResponseInt32(snmpOidSupplyLevel + Convert.ToString(xIndex + 1), _printerDevice);
                
                _supply.Unit = SnmpHelper.GetResponseInt32(snmpOidSupplyUnity + Convert.ToString(xIndex + 1), _printerDevice);
                // CalcStatusSupply runs only when Unit is not 19, and only after Type, Level,
                // MaxCapacity and Unit are set for this row; for unit 19 the status is left as it
                // was.
                if (_supply.Unit != 19)
                {
                    _supply.CalcStatusSupply();
                }
            }

            // One request serves all supplies, and every colour case searches this same HTML.
            HttpInspector httpInspector = new HttpInspector(_urlSuppliesStatus);
            string html = httpInspector.RequestHTML();
            
            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                try
                {
                    int i;
                    int indexOf;
                    int lastIndexOf;
                    string substring;

                    // Lowercasing lets "Cyan" or "CYAN" match; any other value, including
                    // "NoApply" and "", skips the supply without changing it.
                    switch (_supply.ColorantValue.ToLower())
                    {
                        case "cyan":
                            // Every lookup follows one recipe: find the label, cut from it to the
                            // next plainFont cell, strip CR, LF, tab and &nbsp;, then take the
                            // text after the valueFont tag. A missing label gives -1, and the next
                            // IndexOf throws ArgumentOutOfRangeException, which the catch below
                            // wraps.
                            i = html.IndexOf("Cyan Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Cyan = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Cyan.IndexOf("<td class=\"valueFont\">");
                            // Moves past the 22-character opening tag to the first character of
                            // the value.
                            i += "<td class=\"valueFont\">".Length;
                            // The closing tag is searched for only within 24 characters of the
                            // value start. A 9-character value, for example, puts indexOf at i + 9
                            // and Substring takes those 9 characters. A value too long for the
                            // window gives -1, Substring throws, and the catch wraps the
                            // exception.
                            indexOf = substring_PartNumber_Cyan.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Cyan.Substring(i, indexOf - i);
                            // For the cyan part number, "unid" anywhere and in any case clears the
                            // value; the cyan serial number below gets no such test.
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
                            _supply.PartNumber = substring;

                            // The serial number uses the same recipe on its own label.
                            i = html.IndexOf("Cyan Toner - Serial Number");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_SerialNumber_Cyan = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Cyan.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_SerialNumber_Cyan.IndexOf("</td>", i, 24);
                            substring = substring_SerialNumber_Cyan.Substring(i, indexOf - i);
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
                            _supply.SerialNumber = substring;
                            break;
                        case "magenta":
                            i = html.IndexOf("Magenta Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Magenta = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Magenta.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_PartNumber_Magenta.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Magenta.Substring(i, indexOf - i);
                            // Magenta clears the part number only when it starts with exactly
                            // "Unidenti", compared case-sensitively; its serial number is stored
                            // unfiltered.
                            if (substring.StartsWith("Unidenti", StringComparison.Ordinal))
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Magenta Toner - Serial Number");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_SerialNumber_Magenta = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Magenta.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_SerialNumber_Magenta.IndexOf("</td>", i, 24);
                            substring = substring_SerialNumber_Magenta.Substring(i, indexOf - i);
                            _supply.SerialNumber = substring;
                            break;
                        case "yellow":
                            i = html.IndexOf("Yellow Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Yellow = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Yellow.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_PartNumber_Yellow.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Yellow.Substring(i, indexOf - i);
                            // Yellow and black part numbers use the same case-sensitive "Unidenti"
                            // prefix test as magenta.
                            if (substring.StartsWith("Unidenti", StringComparison.Ordinal))
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Yellow Toner - Serial Number");
                            // The yellow serial slice ends at the next "</tr>" instead of a
                            // plainFont cell.
                            lastIndexOf = html.IndexOf("</tr>", i);
                            string substring_SerialNumber_Yellow = html.Substring(i, lastIndexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Yellow.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            // The value ends at the last "</td>" of that row slice, with no
                            // 24-character limit.
                            lastIndexOf = substring_SerialNumber_Yellow.LastIndexOf("</td>");
                            substring = substring_SerialNumber_Yellow.Substring(i, lastIndexOf - i);
                            _supply.SerialNumber = substring;
                            break;
                        case "black":
                            i = html.IndexOf("Black Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Black = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Black.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_PartNumber_Black.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Black.Substring(i, indexOf - i);
                            if (substring.StartsWith("Unidenti", StringComparison.Ordinal))
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Black Toner - Serial Number");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_SerialNumber_Black = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Black.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_SerialNumber_Black.IndexOf("</td>", i, 24);
                            substring = substring_SerialNumber_Black.Substring(i, indexOf - i);
                            _supply.SerialNumber = substring;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Clears only the failing supply's part number, then rethrows with the
                    // original as the inner exception. The throw leaves the method, so later
                    // supplies are not scraped, while earlier ones keep their values.
                    _supply.PartNumber = "";
                    throw new Exception("Erro ao pegar Part Number e Serial", ex);
                }
            }
        }

        /// <summary>
        /// Counter loading is the SamsungStatistics version, unchanged.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
