/*
 * Builds the supply and counter lists for one printer by combining a scraped supplies-status web
 * page with SNMP reads. LoadSuppliesList fetches the page first. It finds which label text is
 * present and cuts the part number and serial number out of the HTML at fixed offsets. It then
 * reads the description, colorant, capacity, type and level of that supply over SNMP and appends
 * it to the device's SuppliesList. LoadCountersList reads a fixed set of SNMP counters and hands
 * each to Statistic.AddCounter, and both methods work on the _printerDevice set in the
 * constructor.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet2727 : HPStatistics
    {
        /// <summary>
        /// Page address built once from the resolved IP in the constructor; LoadSuppliesList sends
        /// a plain HTTP request to it.
        /// </summary>
        string _urlSupplySettings;

        public HPLaserJet2727(PrinterDevice printerDevice)
        {
            // Stored in the inherited field that every SNMP call and every AddCounter call below
            // uses.
            this._printerDevice = printerDevice;
            _urlSupplySettings = "http://" + printerDevice.IpAddressResolved + "/hp/device/info_suppliesStatus.html";
        }

        public override void LoadSuppliesList()
        {
            string html;
            HttpInspector hRequest = new HttpInspector(_urlSupplySettings);
            html = hRequest.RequestHTML();

            // The device list is replaced, not appended to, so each call starts empty; the supply
            // only reaches it in the last loop.
            _printerDevice.SuppliesList = new List<Supply>();

            // Only this one supply is ever added to supplies, so each loop below runs once, with
            // SNMP row index 1.
            Supply supply = new Supply();
            List<Supply> supplies = new List<Supply>();
            int i;
            string OIDCategoryType, OIDMaxCapacity, OIDLevel, OIDUnit, OIDColorant, OIDTonerColor;
            int startText;
            int endText;
            string str;

            // The branches pick a label set by the text found on the page. Each one finds a label,
            // skips a fixed number of characters past it and reads up to the next closing tag, so
            // a change in page layout shifts every offset used here.
            if (html.IndexOf("Estado consumibles") == -1)
            {
                if (html.ToLower().IndexOf("pedir pe") > -1)
                {
                    // The value starts 15 characters past the match and runs to the next </td>;
                    // the part number is trimmed.
                    startText = html.ToLower().IndexOf("pedir pe") + 15;
                    endText = html.ToLower().IndexOf("</td>", startText);
                    str = html.Substring(startText, endText - startText);
                    supply.PartNumber = str.Trim();

                    // Skips the label by the length of the full label literal, counted from the
                    // partial match. The digit filter below then keeps only digits, so a cell text
                    // of ' 12-34 ' becomes '1234'.
                    startText = html.ToLower().IndexOf("mero de s") + "Número de série:</td>".Length;
                    endText = html.ToLower().IndexOf("</td>", startText);
                    string temp = html.Substring(startText, endText - startText);

                    StringBuilder sb = new StringBuilder();
                    foreach (char c in temp)
                    {
                        if (char.IsDigit(c))
                        {
                            sb.Append(c);
                        }
                    }
                    supply.SerialNumber = sb.ToString();
                }
                else if (html.IndexOf("HP Part Number") == -1)
                {
                    // Same scheme as the branch above, using the alternate label text.
                    startText = html.ToLower().IndexOf("order hp part") + 15;
                    endText = html.ToLower().IndexOf("</td>", startText);
                    str = html.Substring(startText, endText - startText);
                    supply.PartNumber = str.Trim();

                    startText = html.ToLower().IndexOf("serial number") + "Serial number:</td>".Length;
                    endText = html.ToLower().IndexOf("</td>", startText);
                    string temp = html.Substring(startText, endText - startText);

                    StringBuilder sb = new StringBuilder();
                    foreach (char c in temp)
                    {
                        if (char.IsDigit(c))
                        {
                            sb.Append(c);
                        }
                    }
                    supply.SerialNumber = sb.ToString();
                }
                else
                {
                    // In this layout the part number ends at </font> instead of </td>.
                    startText = html.IndexOf("HP Part Number") + 16;
                    endText = html.IndexOf("</font>", startText);
                    str = html.Substring(startText, endText - startText);
                    supply.PartNumber = str.Trim();

                    // The serial is exactly 7 characters taken 156 characters past the label, with
                    // any '...' removed and then trimmed.
                    startText = html.ToLower().IndexOf("serial number:") + 156;
                    string temp = html.Substring(startText, 7);
                    supply.SerialNumber = temp.Replace("...", "").Trim();
                }
            }
            else
            {
                // Labels here are matched case-sensitively, unlike the lowercased searches above,
                // and the part number is not trimmed.
                startText = html.IndexOf("pieza HP n") + 13;
                endText = html.IndexOf("</td>", startText);
                str = html.Substring(startText, endText - startText);
                supply.PartNumber = str;

                // Takes 8 characters starting 53 past the label and strips angle brackets, so tag
                // fragments inside that window are dropped.
                startText = html.IndexOf("de serie") + 53;
                string serie = html.Substring(startText, 8).Replace("<", "");
                supply.SerialNumber = serie.Replace(">", "").Trim();
            }

            i = 1;

            // Description comes from oIDDescriptionInitial with row 1 appended. A text reply is
            // used directly and an OctetString reply is decoded by hexToString, then both get the
            // same character substitutions. Any failure in this block, including Replace on a null
            // Description, is swallowed, so the supply is still added without a description.
            try
            {
                var oidResponse = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                if (oidResponse is string)
                {
                    supply.Description = oidResponse.ToString();
                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (oidResponse is OctetString)
                {
                    if (oidResponse as OctetString != null)
                        supply.Description = hexToString(oidResponse);

                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
            }
            catch { }

            supplies.Add(supply);

            // Printer MIB columns: the colorant index of a supply row, and the colorant value
            // table keyed by that index.
            OIDColorant = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            OIDTonerColor = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int j = 0; j < supplies.Count; j++)
			{
                supply = supplies[j];

                try
                {
                    // A failed read stores index 0, which the next loop treats as having no
                    // colorant.
                    supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDColorant + Convert.ToString(j + 1), _printerDevice);
                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
			}

            for (int j = 0; j < supplies.Count; j++)
            {
                supply = supplies[j];

                try
                {
                    // Index 0 skips the lookup and stores 'NoApply'; otherwise the colorant row
                    // named by the index supplies the color text.
                    if (supply.ColorantIndex == 0)
                    {
                        supply.ColorantValue = "NoApply";
                    }
                    else
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(OIDTonerColor + supply.ColorantIndex.ToString(), _printerDevice).ToString();                        
                    }
                }
                catch
                {
                    supply.ColorantValue = "NoApply";
                }
            }

            // Columns of the same supplies row. supply.Unit is read from OIDCategoryType (column
            // 7) and supply.Type from OIDUnit (column 5), so go by the column numbers, not the
            // variable names.
            OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            OIDUnit = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            OIDCategoryType = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int j = 0; j < supplies.Count; j++)
            {
                supply = supplies[j];

                try
                {
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDMaxCapacity + Convert.ToString(j + 1), _printerDevice);
                    supply.Unit = SnmpHelper.GetResponseInt32(OIDCategoryType + Convert.ToString(j + 1), _printerDevice);
                    if (supply.Unit == 18) // 18 equivale a peso
                    {
                        // Scaled by 2612.464 and rounded by Convert.ToInt32; for example 26124
                        // becomes 10.
                        Double divider = Convert.ToDouble(supply.MaxCapacity) / 2612.464;
                        supply.MaxCapacity = Convert.ToInt32(divider);
                    }
                    else if (supply.Unit == 19)                                      // se for outro o valor máximo =  -2 e o valor atual é calculado.
                    {
                        // For unit 19 the capacity is replaced by -2, and CalcStatusSupply is
                        // skipped for this unit further down.
                        supply.MaxCapacity = -2;
                    }
                }
                catch
                {
                    // -999 marks a failed read; Unit keeps whatever was read before the failure.
                    supply.MaxCapacity = -999;
                }

                try
                {
                    // The raw integer is cast to SupplyType; a failed read falls back to Toner.
                    supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDUnit + Convert.ToString(j + 1), _printerDevice);
                }
                catch
                {
                    supply.Type = SupplyType.Toner;
                }

                try
                {
                    // For unit 18 the level is scaled by the same divisor as the capacity, so the
                    // two stay in one scale; a failed read stores -999.
                    supply.Level = SnmpHelper.GetResponseInt32(OIDLevel + Convert.ToString(j + 1), _printerDevice);
                    if (supply.Unit == 18)
                    {
                        Double divider = Convert.ToDouble(supply.Level) / 2612.464;
                        supply.Level = Convert.ToInt32(divider);
                    }
                }
                catch
                {
                    supply.Level = -999;
                }

                // For unit 19 this method does not calculate a status.
                if (supply.Unit != 19)
                    supply.CalcStatusSupply();

                _printerDevice.SuppliesList.Add(supply);
            }
        }

        public override void LoadCountersList()
        {
            //Core
            Counter counter = new Counter(CounterType.PrintOut);//Counter = 20
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Mono mirrors Total here and for the next counter; the other counters set only Total.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintOut_Legacy_DigCopier_MfgCopyCount);//1000
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintOutImpressoes);//12
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintOut_Legacy_SquareInches);//4
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.44.0", _printerDevice);
            // Total is the sum of two OID reads, and the next counter is built the same way.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.74.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintOutHojePreta);//35
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.45.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.73.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintOutHojeAmarelaA31);//13
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.3.7.1.31.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
