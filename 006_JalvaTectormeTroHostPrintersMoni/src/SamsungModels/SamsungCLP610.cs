/*
 * Fills the device's supply list from SNMP, then adds part and serial numbers cut out of the
 * printer's supplies status web page. Description rows are read from 1 upward, adding one supply
 * per row, until a read fails or a description is empty. Later passes treat list position xIndex
 * as SNMP row xIndex + 1, so they rely on the list holding supplies in row order. Colorant indexes
 * and names, type, level and unit come from SNMP, while capacity is set only from description
 * text. The HTML is fetched once and searched per colour, and counters come from the base class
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
    /// Uses SamsungStatistics for _printerDevice, oIDDescriptionInitial, hexToString and counter
    /// loading; supply loading and the status page URL are its own.
    /// </summary>
    public class SamsungCLP610 : SamsungStatistics
    {
        #region Variables
        /// <summary>
        /// Supplies status page URL, built once in the constructor and requested once per
        /// LoadSuppliesList call.
        /// </summary>
        string _urlSuppliesStatus;
        #endregion Variables

        /// <summary>
        /// Keeps the device for every SNMP call and derives the page URL from IpAddressResolved,
        /// with a fixed path over plain HTTP.
        /// </summary>
        public SamsungCLP610(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
            _urlSuppliesStatus = "http://" + pd.IpAddressResolved + "/Information/supplies_status.htm";
        }

        /// <summary>
        /// The passes depend on each other in order: colorant names need the indexes, the HTML
        /// switch needs the names, and all of them need the supplies added by the first loop. A
        /// failure in the HTML pass leaves every SNMP-derived field already set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Description prefix from the base class; the row number is appended as text, for
            // example prefix + "3" for the third row.
            string snmpOidSupplyDescriptionString = oIDDescriptionInitial;
            int suppliesIndex = 1;

            // Leaves only through a break, on a read that throws or an empty description; no rows
            // after that point are added.
            while (true)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply _supply = new Business.Supplies.Supply();

                try
                {
                    object aux = SnmpHelper.GetResponse(snmpOidSupplyDescriptionString + suppliesIndex.ToString(), _printerDevice);

                    // Strings are taken as they are and OctetStrings go through hexToString; any
                    // other response type leaves Description as the new Supply set it.
                    if (aux is string)
                    {
                        _supply.Description = aux.ToString();

                        // '?' and '‡' become 'ç' and 'Æ' becomes 'ã', the same on both branches.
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
                    // The exception is dropped; supplies already added stay, and the later passes
                    // work on them.
                    break;
                }

                // An empty description ends the walk without adding that supply.
                if (_supply.Description.Length == 0)
                {
                    break;
                }

                // suppliesIndex then steps to the next row.
                Statistic.AddSupply(_printerDevice, _supply);
                suppliesIndex++;
            }

            // Colorant index column; position xIndex reads row xIndex + 1, so position 2 reads
            // .1.3.6.1.2.1.43.11.1.1.3.1.3.
            string snmpOidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                _printerDevice.SuppliesList[xIndex].ColorantIndex = SnmpHelper.GetResponseInt32(snmpOidColorantIndex + Convert.ToString(xIndex + 1), _printerDevice);
            }

            string snmpOidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                // An index of 0 references no colorant, so no lookup is made, and "NoApply"
                // matches no HTML case.
                if (_supply.ColorantIndex == 0)
                {
                    _supply.ColorantValue = "NoApply";
                }
                else
                {
                    // The colorant name is read as text. The switch below compares it to colour
                    // names, so the scrape only runs for a row if that text equals one.
                    _supply.ColorantValue = SnmpHelper.GetResponse(snmpOidColorantValue + _supply.ColorantIndex.ToString(), _printerDevice).ToString();
                }
            }

            // Only three columns are read here, each with row xIndex + 1: 5 for type, 9 through
            // the prefix named snmpOidSupplyMaxCapacity, and 7 for unit.
            string snmpOidSupplyTypeString = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string snmpOidSupplyMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string snmpOidSupplyUnity = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                // Fixed capacities are black 5500, cyan, magenta and yellow 5000, and transfer
                // belt 35000, tested in that order with the first substring match winning. There
                // is no final else, so any other supply keeps the MaxCapacity it already had.
                if (_supply.Description.ToLower().IndexOf("black toner cartridge") > -1)
                {
                    _supply.MaxCapacity = 5500;
                }
                else if (_supply.Description.ToLower().IndexOf("cyan toner cartridge") > -1)
                {
                    _supply.MaxCapacity = 5000;
                }
                else if (_supply.Description.ToLower().IndexOf("magenta toner cartridge") > -1)
                {
                    _supply.MaxCapacity = 5000;
                }
                else if (_supply.Description.ToLower().IndexOf("yellow toner cartridge") > -1)
                {
                    _supply.MaxCapacity = 5000;
                }
                else if (_supply.Description.ToLower().IndexOf("transfer belt") > -1)
                {
                    _supply.MaxCapacity = 35000;
                }

                _supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(snmpOidSupplyTypeString + Convert.ToString(xIndex + 1), _printerDevice);
                // Level comes from column 9; MaxCapacity is never read over SNMP in this class.
                _supply.Level = SnmpHelper.GetResponseInt32(snmpOidSupplyMaxCapacity + Convert.ToString(xIndex + 1), _printerDevice);
                _supply.Unit = SnmpHelper.GetResponseInt32(snmpOidSupplyUnity + Convert.ToString(xIndex + 1), _printerDevice);
                // CalcStatusSupply runs only when Unit is not 19, and after Type, Level,
                // MaxCapacity and Unit are set; unit 19 leaves the status untouched.
                if (_supply.Unit != 19)
                {
                    _supply.CalcStatusSupply();
                }
            }

            // One request serves every supply, and all cases below search this same HTML.
            HttpInspector httpInspector = new HttpInspector(_urlSuppliesStatus);
            string html = httpInspector.RequestHTML();
            // Scratch variables shared by all cases and supplies; each case assigns them before
            // reading, so nothing carries over from one supply to the next.
            int i;
            int indexOf;
            int lastIndexOf;
            string substring;

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                try
                {
                    // Matching is on the lowercased colorant name; anything else, including
                    // "NoApply", skips the supply.
                    switch (_supply.ColorantValue.ToLower())
                    {
                        case "cyan":
                            // Each lookup finds the label, cuts up to the next plainFont cell,
                            // strips CR, LF, tab and &nbsp;, and takes the text after the
                            // valueFont tag. A missing label yields -1, and the following IndexOf
                            // throws ArgumentOutOfRangeException into the catch.
                            i = html.IndexOf("Cyan Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Cyan = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Cyan.IndexOf("<td class=\"valueFont\">");
                            // Skips the 22-character opening tag so that i points at the value's
                            // first character.
                            i += "<td class=\"valueFont\">".Length;
                            // "</td>" is searched for only in the 24 characters from i; a
                            // 7-character value, for example, gives indexOf = i + 7. A longer
                            // value is not found, Substring throws, and the catch takes over.
                            indexOf = substring_PartNumber_Cyan.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Cyan.Substring(i, indexOf - i);
                            // Only an exact, case-sensitive "Unidenti" prefix clears the cyan part
                            // number; the serial number is stored as found.
                            if (substring.StartsWith("Unidenti", StringComparison.Ordinal))
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Cyan Toner - Serial Number");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_SerialNumber_Cyan = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Cyan.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_SerialNumber_Cyan.IndexOf("</td>", i, 24);
                            substring = substring_SerialNumber_Cyan.Substring(i, indexOf - i);
                            _supply.SerialNumber = substring;
                            break;
                        case "magenta":
                            // Magenta follows the cyan rules exactly, apart from the label text.
                            i = html.IndexOf("Magenta Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Magenta = html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Magenta.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            indexOf = substring_PartNumber_Magenta.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Magenta.Substring(i, indexOf - i);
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
                            // Yellow uses a looser test: "unid" anywhere, in any case, clears the
                            // part number, and the same test applies to the serial number below.
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Yellow Toner - Serial Number");
                            // The yellow serial slice runs to the next "</tr>" rather than to a
                            // plainFont cell.
                            lastIndexOf = html.IndexOf("</tr>", i);
                            string substring_SerialNumber_Yellow = html.Substring(i, lastIndexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Yellow.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            // The value ends at the last "</td>" in that slice, so the
                            // 24-character window does not apply here.
                            lastIndexOf = substring_SerialNumber_Yellow.LastIndexOf("</td>");
                            substring = substring_SerialNumber_Yellow.Substring(i, lastIndexOf - i);
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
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
                            // Black part numbers use the cyan prefix test; black serial numbers
                            // are not filtered.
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
                    // Clears the failing supply's part number and rethrows with the original
                    // exception inside; leaving the method this way stops the scrape for all later
                    // supplies.
                    _supply.PartNumber = "";
                    throw new Exception("Erro ao pegar Part Number e Serial", ex);
                }
            }
        }

        /// <summary>
        /// Counters come from the SamsungStatistics version, unchanged.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
