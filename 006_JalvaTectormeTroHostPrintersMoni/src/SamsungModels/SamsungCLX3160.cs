/*
 * Fills the device's supply list from SNMP, then adds part and serial numbers scraped from the
 * printer's supplies status web page. Description rows are read from 1 upward, adding one supply
 * per row, until a read fails or a description is empty. Later passes read SNMP row xIndex + 1 for
 * list position xIndex, so they rely on the list holding supplies in row order. Colour cartridges
 * get fixed capacities from their description, and other supplies read capacity from the printer.
 * The HTML is requested once and searched per colour, and counters come from the base class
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
    /// Takes _printerDevice, oIDDescriptionInitial, hexToString and counter loading from
    /// SamsungStatistics; supply loading and the status page URL are specific to this class.
    /// </summary>
    public class SamsungCLX3160 : SamsungStatistics
    {
        #region Variables
        /// <summary>
        /// URL of the supplies status page, fixed at construction and fetched once per
        /// LoadSuppliesList call.
        /// </summary>
        string _urlSuppliesStatus;
        #endregion Variables

        /// <summary>
        /// Stores the device that every SNMP call targets and builds the page URL from
        /// IpAddressResolved, with a fixed path over plain HTTP.
        /// </summary>
        public SamsungCLX3160(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
            _urlSuppliesStatus = "http://" + pd.IpAddressResolved + "/Information/supplies_status.htm";
        }

        /// <summary>
        /// Pass order matters: colorant names need the indexes, the HTML switch needs the names,
        /// and everything needs the supplies added by the first loop. If the HTML pass throws, the
        /// SNMP fields of every supply are already set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Prefix of the description column from the base class; the row number is appended as
            // text, for example prefix + "2" for row 2.
            string snmpOidSupplyDescriptionString = oIDDescriptionInitial;
            int suppliesIndex = 1;

            // Ends only through a break, on a read that throws or an empty description; rows past
            // that point are never added.
            while (true)
            {
                JalvaTec.tormeTro.Host.Business.Supplies.Supply _supply = new Business.Supplies.Supply();

                try
                {
                    object aux = SnmpHelper.GetResponse(snmpOidSupplyDescriptionString + suppliesIndex.ToString(), _printerDevice);

                    // A string response is taken directly and an OctetString is converted with
                    // hexToString; any other response type leaves Description as the new Supply
                    // set it.
                    if (aux is string)
                    {
                        _supply.Description = aux.ToString();

                        _supply.Description = _supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (aux is OctetString)
                    {
                        if (aux as OctetString != null)
                        {
                            _supply.Description = hexToString(aux);
                        }

                        // The same replacements as the string branch: '?' and '‡' become 'ç' and
                        // 'Æ' becomes 'ã'.
                        _supply.Description = _supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // The exception is swallowed, and the supplies already added go on to the
                    // later passes.
                    break;
                }

                // An empty description marks the end, and that supply is not added.
                if (_supply.Description.Length == 0)
                {
                    break;
                }

                // Only supplies with text are added; suppliesIndex then moves to the next row.
                Statistic.AddSupply(_printerDevice, _supply);
                suppliesIndex++;
            }

            // Colorant index column; list position 0 reads row 1, that is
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

                // Index 0 refers to no colorant, so nothing is read; "NoApply" matches no HTML
                // case, and the supply gets no part or serial number.
                if (_supply.ColorantIndex == 0)
                {
                    _supply.ColorantValue = "NoApply";
                }
                else
                {
                    // The name is stored exactly as returned, with no fallback from the
                    // description; ColorantIndex 4, for example, reads
                    // .1.3.6.1.2.1.43.12.1.1.4.1.4, and an empty reply matches no HTML case.
                    _supply.ColorantValue = SnmpHelper.GetResponse(snmpOidColorantValue + _supply.ColorantIndex.ToString(), _printerDevice).ToString();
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

                // Fixed capacities are black 2000 and cyan, magenta and yellow 1000. The first
                // matching test in this order wins; "Cyan Color Cartridge", for example, misses
                // the black test and gets 1000 without an SNMP read.
                if (_supply.Description.ToLower().IndexOf("black color cartridge") > -1)
                {
                    _supply.MaxCapacity = 2000;
                }
                else if (_supply.Description.ToLower().IndexOf("cyan color cartridge") > -1)
                {
                    _supply.MaxCapacity = 1000;
                }
                else if (_supply.Description.ToLower().IndexOf("magenta color cartridge") > -1)
                {
                    _supply.MaxCapacity = 1000;
                }
                else if (_supply.Description.ToLower().IndexOf("yellow color cartridge") > -1)
                {
                    _supply.MaxCapacity = 1000;
                }
                else
                {
                    // All other supplies take capacity from column 8 of their own row.
                    _supply.MaxCapacity = (int)SnmpHelper.GetResponseInt32(snmpOidSupplyMaxCapacity + Convert.ToString(xIndex + 1), _printerDevice);
                }

                // Column 5 is cast directly to SupplyType; a number with no enum member stays as
                // that number.
                _supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(snmpOidSupplyTypeString + Convert.ToString(xIndex + 1), _printerDevice);
                _supply.Level = SnmpHelper.GetResponseInt32(snmpOidSupplyLevel + Convert.ToString(xIndex + 1), _printerDevice);
                _supply.Unit = SnmpHelper.GetResponseInt32(snmpOidSupplyUnity + Convert.ToString(xIndex + 1), _printerDevice);
                // CalcStatusSupply runs only when Unit is not 19, and after Type, Level,
                // MaxCapacity and Unit are set for the row; for unit 19 the status is not
                // recalculated.
                if (_supply.Unit != 19)
                {
                    _supply.CalcStatusSupply();
                }
            }

            // A single request supplies the HTML for every colour case below.
            HttpInspector httpInspector = new HttpInspector(_urlSuppliesStatus);
            string html = httpInspector.RequestHTML();
            // Scratch variables shared across cases and supplies; every case assigns them before
            // use, so no value leaks between supplies.
            int i;
            int indexOf;
            int lastIndexOf;
            string substring;

            for (int xIndex = 0; xIndex < _printerDevice.SuppliesList.Count; xIndex++)
            {
                var _supply = _printerDevice.SuppliesList[xIndex];

                try
                {
                    // Compared in lower case; values other than the four colour names, including
                    // "NoApply" and "", leave the supply unchanged.
                    switch (_supply.ColorantValue.ToLower())
                    {
                        case "cyan":
                            // Each lookup finds the label, slices to the next plainFont cell,
                            // removes CR, LF, tab and &nbsp;, then reads what follows the
                            // valueFont tag. A missing label gives -1, and the next IndexOf throws
                            // ArgumentOutOfRangeException, which the catch wraps.
                            i = html.IndexOf("Cyan Toner - Vendor ID");
                            indexOf = html.IndexOf("<td class=\"plainFont\">", i);
                            string substring_PartNumber_Cyan =  html.Substring(i, indexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_PartNumber_Cyan.IndexOf("<td class=\"valueFont\">");
                            // Steps over the 22-character opening tag to reach the value.
                            i += "<td class=\"valueFont\">".Length;
                            // The closing tag must fall within 24 characters of the value start; a
                            // 10-character value, for example, sets indexOf to i + 10. A longer
                            // value gives -1, Substring throws, and the catch handles it.
                            indexOf = substring_PartNumber_Cyan.IndexOf("</td>", i, 24);
                            substring = substring_PartNumber_Cyan.Substring(i, indexOf - i);
                            // Prefix match: the page's unidentified text begins with "Unidenti";
                            // the window above does not cut it.
                            if (substring.StartsWith("Unidenti", StringComparison.Ordinal))
                                substring = "";
                            _supply.PartNumber = substring;

                            // The cyan serial number uses the same recipe on its own label and is
                            // stored unfiltered.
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
                            // Magenta mirrors cyan: a case-sensitive "Unidenti" prefix clears the
                            // part number, and the serial number is kept as read.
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
                            // Yellow clears on "unid" anywhere, in any case, for both the part
                            // number and the serial number below.
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
                            _supply.PartNumber = substring;

                            i = html.IndexOf("Yellow Toner - Serial Number");
                            // The yellow serial slice stops at the next "</tr>" instead of a
                            // plainFont cell.
                            lastIndexOf = html.IndexOf("</tr>", i);
                            string substring_SerialNumber_Yellow = html.Substring(i, lastIndexOf - i).Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("&nbsp;", "");
                            i = substring_SerialNumber_Yellow.IndexOf("<td class=\"valueFont\">");
                            i += "<td class=\"valueFont\">".Length;
                            // Takes the value up to the last "</td>" in that slice, with no
                            // 24-character window.
                            lastIndexOf = substring_SerialNumber_Yellow.LastIndexOf("</td>");
                            substring = substring_SerialNumber_Yellow.Substring(i, lastIndexOf - i);
                            if (substring.ToLower().IndexOf("unid") > -1)
                                substring = "";
                            _supply.SerialNumber = substring;
                            break;
                        case "black":
                            // Black uses the prefix test on its part number and stores its serial
                            // number unfiltered.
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
                    // Clears the failing supply's part number and rethrows with the original as
                    // the inner exception; the method ends there, so later supplies are not
                    // scraped.
                    _supply.PartNumber = "";
                    throw new Exception("Erro ao pegar Part Number e Serial", ex);
                }
            }
        }

        /// <summary>
        /// Uses the SamsungStatistics counter loading unchanged.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
