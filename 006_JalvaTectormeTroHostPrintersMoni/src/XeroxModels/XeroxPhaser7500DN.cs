/*
 * Reads page counters and the supplies table of one printer over SNMP and stores the results
 * through Statistic for the device given to the constructor. LoadCountersList parses the text of
 * each response with int.TryParse, so a reply that is not an integer leaves that Counter field
 * unset instead of ending the method. LoadSuppliesList first gathers supplies row by row from the
 * description column. It then passes over _printerDevice.SuppliesList, querying row i + 1 for list
 * position i: colorant, capacity and level, part and serial numbers, and finally overrides keyed
 * on type and description. The later passes rely on the list holding the rows in SNMP order.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Counters;
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Uses _printerDevice, OIDGeneral, oIDDescriptionInitial and hexToString, which it inherits
    /// from XeroxStatistics.
    /// </summary>
    public class XeroxPhaser7500DN : XeroxStatistics
    {
        public XeroxPhaser7500DN(PrinterDevice printerDevice)
            : base()
        {
            // Every read in both Load methods is sent to this device, and every result is filed
            // under it.
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            int value = 0;

            Counter totalCounter = new Counter(CounterType.PagesPrinted);
            // When TryParse fails, value becomes 0 but Total is not assigned, so the Counter keeps
            // its initial Total.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out value))
            {
                totalCounter.Total = value;
            }
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.BlackPrinted);

            // value is shared by every parse in this method. Each field is assigned only inside
            // its own if, so a failed parse never copies an earlier number.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice).ToString(), out value))
            {
                totalCounter.Color = value;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice).ToString(), out value))
            {
                totalCounter.Mono = value;
            }

            // Total is recomputed from its two parts even when a read failed to parse: Color 150
            // and Mono 850 give 1000.
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.BlackPrintsPrintedInColorJobs);

            // Black prints in color jobs are split into a .43 read stored as Color and a .44 read
            // stored as Mono.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice).ToString(), out value))
            {
                totalCounter.Color = value;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice).ToString(), out value))
            {
                totalCounter.Mono = value;
            }

            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.ColorPrinted);

            // The color counter pairs the .31 read as Color with the .9 read as Mono, and Total is
            // their sum.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice).ToString(), out value))
            {
                totalCounter.Color = value;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice).ToString(), out value))
            {
                totalCounter.Mono = value;
            }

            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);
        }

        public override void LoadSuppliesList()
        {
            // The row number is concatenated onto this prefix as text, both for the reads and for
            // ClientControlID further down.
            string oidsupply = this.oIDDescriptionInitial;

            bool isRead = true;
            int index = 1;
            // Nothing clears isRead, so the loop stops only through a break: either the read
            // throws, or it yields an empty description.
            while (isRead)
            {
                Supply newSupply = new Supply();
                try
                {
                    // Only string and OctetString responses set Description; any other type leaves
                    // the new Supply's value in place.
                    object _response = SnmpHelper.GetResponse(oidsupply + index, _printerDevice);
                    if (_response is string)
                    {
                        newSupply.Description = _response.ToString();

                        // The substitution applies to every description, so a genuine "?" in the
                        // text is also turned into "ç".
                        newSupply.Description =
                            newSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (_response is OctetString)
                    {
                        if (_response as OctetString != null)
                        {
                            // hexToString converts the octet string into text before the character
                            // substitutions run on it.
                            newSupply.Description = hexToString(_response);
                        }
                        newSupply.Description = newSupply.Description.Replace("?", "ç").Replace("‡", "ç")
                            .Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // An empty description ends the walk, and every supply added before it is kept.
                if (newSupply.Description.Length == 0)
                {
                    break;
                }

                // Supplies are appended in row order, which the index-based passes below depend
                // on.
                Statistic.AddSupply(_printerDevice, newSupply);
                index++;
            }

            string oidSuppColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply Supp = _printerDevice.SuppliesList[i];
                try
                {
                    // Row i + 1 supplies the colorant index for list position i. ClientControlID
                    // is set only if that read returns without throwing.
                    Supp.ColorantIndex = SnmpHelper.GetResponseInt32(oidSuppColorantIndex + Convert.ToString(i + 1), _printerDevice);
                    Supp.ClientControlID = oidsupply + Convert.ToString(i + 1);
                }
                catch
                {
                    // A failed read leaves 0 here, which sends the supply to keyword matching in
                    // the next pass.
                    Supp.ColorantIndex = 0;
                }
            }

            string oidSuppColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply Supp = _printerDevice.SuppliesList[i];

                try
                {
                    // An index of 0 triggers a keyword search of the lower-cased description,
                    // tested as black, cyan, magenta, then yellow. "Cyan and Yellow Kit" gives
                    // "cyan", and no match gives "NoApply".
                    if (Supp.ColorantIndex == 0)
                    {
                        if (Supp.Description.ToLower().IndexOf("black") > -1)
                        {
                            Supp.ColorantValue = "black";
                        }
                        else if (Supp.Description.ToLower().IndexOf("cyan") > -1)
                        {
                            Supp.ColorantValue = "cyan";
                        }
                        else if (Supp.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            Supp.ColorantValue = "magenta";
                        }
                        else if (Supp.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            Supp.ColorantValue = "yellow";
                        }
                        else
                        {
                            Supp.ColorantValue = "NoApply";
                        }
                    }
                    else
                    {
                        // For a nonzero index, the colorant table row with that number is read and
                        // its ToString stored. Any exception in this block leaves "NoApply".
                        Supp.ColorantValue =
                            SnmpHelper.GetResponse(oidSuppColorant + Supp.ColorantIndex.ToString(), _printerDevice).
                                ToString();
                    }
                }
                catch
                {
                    Supp.ColorantValue = "NoApply";
                }
            }

            string oidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidSharedType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidsupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";


            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply Supp = _printerDevice.SuppliesList[i];

                Supp.MaxCapacity = SnmpHelper.GetResponseInt32(oidMaxCapacity + Convert.ToString(i + 1),
                            _printerDevice);
                Supp.Unit = SnmpHelper.GetResponseInt32(oidsupplyUnit + Convert.ToString(i + 1), _printerDevice);
                // Whenever Unit is 19 the outer condition is true, so the net effect is that unit
                // 19 sets MaxCapacity to -2. All other units keep the capacity read.
                if (Supp.Unit != 13 || Supp.MaxCapacity < 0)
                {
                    if (Supp.Unit == 19)
                    {
                        Supp.MaxCapacity = -2;
                    }
                }

                // The type code is cast directly to SupplyType, which C# allows even when no
                // member matches.
                Supp.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidSharedType + Convert.ToString(i + 1), _printerDevice);
                try
                {
                    Supp.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1),
                          _printerDevice);

                    // For unit 13, levels from 0 to 100 are scaled by 3.09 and rounded, so 100
                    // becomes 309 and 10 becomes 31. The ×3 fallback is used only if the
                    // conversion throws.
                    if ((Supp.Unit == 13) && (Supp.Level >= 0) && (Supp.Level <= 100))
                    {
                        try
                        {
                            double CalculaNivelSuprimento = Convert.ToDouble(Supp.Level) * 3.09;
                            Supp.Level =
                                Convert.ToInt32(Math.Round(Convert.ToDecimal(CalculaNivelSuprimento), 0));
                        }
                        catch
                        {
                            Supp.Level = Supp.Level * 3;
                        }
                    }

                    // A negative level other than -3 is swapped for a read from another OID, and
                    // StatusRemain takes the same value. The checks that follow still apply to it.
                    if ((Supp.Level < 0) && (Supp.Level != -3))
                    {
                        Supp.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                        Supp.StatusRemain = Supp.Level;
                    }

                    // With no positive capacity, any level above 100 becomes -3. That includes a
                    // scaled unit-13 level, for example 40 becomes 124.
                    if ((Supp.Level > 100) && (Supp.MaxCapacity <= 0))
                    {
                        Supp.Level = -3;
                        Supp.StatusRemain = -3;
                    }

                    // A level above 100 against a capacity above 100 is turned into a percentage.
                    // For example, 309 of 1000 is 30.9, which rounds to 31.
                    if ((Supp.Level > 100) && (Supp.MaxCapacity > 100))
                    {
                        Supp.StatusRemain = Convert.ToInt32(((double)Supp.Level / (double)Supp.MaxCapacity) * 100.0);
                    }
                }
                catch
                {
                    // Any exception in the level handling stores -999, and StatusRemain is still
                    // set below.
                    Supp.Level = -999;
                }

                // Only a positive capacity outside unit 19 reaches CalcStatusSupply. Unit-19
                // supplies carry -2 here, so they fall to the final branch, which copies Level
                // into StatusRemain and overwrites any value set above.
                if ((Supp.Unit != 19) && (Supp.MaxCapacity > 0))
                {
                    Supp.CalcStatusSupply();
                }
                else if ((Supp.MaxCapacity == 0) && (Supp.Level > 100) && (Supp.Unit == 7))
                {
                    Supp.StatusRemain = -3;
                    Supp.Level = -3;
                }
                else
                {
                    Supp.StatusRemain = Supp.Level;
                }
            }

            // The description markers are tested in this order: "p/n", "s/n:crum", "s/n", ", pn",
            // the singular "reorder number", then "reorder numbers". Only the first match is used.
            // If an exception occurs, PartNumber is cleared and Description stays as far as it was
            // rewritten.
            foreach (Supply Supp in _printerDevice.SuppliesList)
            {
                try
                {
                    if (Supp.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int Inicio = Supp.Description.LastIndexOf(" ");
                        int Quant = Supp.Description.Length;

                        if (Supp.Description.IndexOf("(") == -1)
                        {
                            // "Yellow Toner, P/N 106R01300" yields PartNumber "106R01300" and
                            // Description "Yellow Toner (106R01300)". If there is no comma,
                            // Substring(0, -1) throws and PartNumber is cleared.
                            Quant = Supp.Description.Length - Inicio;
                            string PN = Supp.Description.Substring(Inicio, Quant).Trim();
                            Supp.PartNumber = PN;
                            Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                        }
                        else
                        {
                            if (Supp.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // For "110 v" text, the part number runs from 14 characters before
                                // the last space up to the last "(". The continue skips the final
                                // comma and semicolon stripping for this supply.
                                Inicio = Inicio - 14;
                                Quant = Supp.Description.LastIndexOf("(");
                                Supp.PartNumber = Supp.Description.Substring(Inicio, Quant - Inicio).Trim();
                                Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                                continue;
                            }
                            // Quant is the gap from the last space to the first "(". If that "("
                            // sits earlier than the last space, the length is negative, so
                            // Substring throws and PartNumber ends up empty.
                            Quant = Supp.Description.IndexOf("(") - Inicio;
                        }

                        // The no-"(" path has already filled PartNumber, so unless that value is
                        // empty this block completes the "(" path.
                        if (Supp.PartNumber.Length == 0)
                        {
                            string PN = Supp.Description.Substring(Inicio, Quant).Trim();
                            Supp.PartNumber = PN;
                            Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";

                            // Apart from the listed part numbers, a description containing
                            // "genuine xerox" in any case is cut to the text after that phrase plus
                            // one separator.
                            if ((Supp.Description.ToLower().IndexOf("108r00723") == -1) && (Supp.Description.ToLower().IndexOf("108r00724") == -1)
                                && (Supp.Description.ToLower().IndexOf("108r00725") == -1) && (Supp.Description.ToLower().IndexOf("108r00727") == -1)
                                && (Supp.Description.ToLower().IndexOf("108r00676") == -1) && (Supp.Description.ToLower().IndexOf("109r00754") == -1)
                                && (Supp.Description.ToLower().IndexOf("genuine xerox") > -1))
                            {
                                // The phrase is 13 characters long, so if it starts at index 0 the
                                // kept text begins at index 14.
                                Inicio = Supp.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                Quant = Supp.Description.Length - Inicio;
                                Supp.Description = Supp.Description.Substring(Inicio, Quant).Trim();
                            }
                        }
                    }
                    else if (Supp.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int Inicio = Supp.Description.ToLower().IndexOf("s/n:crum");
                        // The marker is 8 characters long, and the +9 also drops the character
                        // after it. So "Imaging Unit S/N:CRUM 98765" gives SerialNumber "98765"
                        // and Description "Imaging Unit ".
                        Supp.SerialNumber = Supp.Description.Substring(Inicio + 9);
                        Supp.Description = Supp.Description.Substring(0, Inicio);
                    }
                    else if (Supp.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int Inicio = Supp.Description.ToLower().IndexOf("s/n");
                        // Here the serial number keeps its "S/N" prefix, and the description keeps
                        // any trailing space.
                        Supp.SerialNumber = Supp.Description.Substring(Inicio);
                        Supp.Description = Supp.Description.Substring(0, Inicio);
                    }
                    else if (Supp.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Takes the last word like the "p/n" branch, but when a "(" is present
                        // only PartNumber is set and Description is left unchanged.
                        int Inicio = Supp.Description.LastIndexOf(" ");
                        int Quant = Supp.Description.Length;
                        if (Supp.Description.IndexOf("(") == -1)
                        {
                            Quant = Supp.Description.Length - Inicio;
                            string PN = Supp.Description.Substring(Inicio, Quant).Trim();
                            Supp.PartNumber = PN;
                            Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                        }
                        else
                        {
                            if (Supp.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                Inicio = Inicio - 14;
                                Quant = Supp.Description.LastIndexOf("(");
                                Supp.PartNumber = Supp.Description.Substring(Inicio, Quant - Inicio).Trim();
                                Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                                continue;
                            }
                            Quant = Supp.Description.IndexOf("(") - Inicio;
                            Supp.PartNumber = Supp.Description.Substring(Inicio, Quant).Trim();
                        }

                    }
                    else if ((Supp.Description.ToLower().IndexOf("reorder number") > -1) && (Supp.Description.ToLower().IndexOf("reorder numbers") == -1))
                    {
                        // The last word becomes the part number and is appended after the first
                        // comma cut, with no space before "(". Without a comma the Substring
                        // throws and PartNumber is cleared.
                        Supp.PartNumber = Supp.Description.Substring(Supp.Description.LastIndexOf(" ")).Trim();
                        Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + "(" +
                                               Supp.PartNumber + ")";
                    }

                    else if (Supp.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (Supp.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // With "(standard capacity)" present, the text between the last space
                            // and the last comma is taken. If that comma comes before the space,
                            // the negative length throws and PartNumber is cleared.
                            Supp.PartNumber = Supp.Description.Substring(Supp.Description.LastIndexOf(" "),
                                                                         Supp.Description.LastIndexOf(",") -
                                                                         Supp.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise everything after the last comma is taken.
                            Supp.PartNumber =
                                Supp.Description.Substring(Supp.Description.LastIndexOf(",") + 1).Trim();
                        }
                        // In both sub-cases Description is cut at its first comma and the part
                        // number is appended in parentheses.
                        Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + "(" +
                                               Supp.PartNumber + ")";
                    }
                }
                catch
                {
                    // Description is left at whatever value it had reached when the exception
                    // occurred.
                    Supp.PartNumber = "";
                }
                // Commas and semicolons are removed from every part number except those handled by
                // the "110 v" continue.
                Supp.PartNumber = Supp.PartNumber.Replace(",", "").Replace(";", "");
            }

            foreach (Supply Supp in _printerDevice.SuppliesList)
            {
                // The capacity is overwritten only after the level and status were computed, so
                // StatusRemain is not affected.
                if (Supp.Type == SupplyType.wasteTonerDeveloperKit)
                {
                    Supp.MaxCapacity = -2;
                }

                // Matching runs on the lower-cased description. The belt check below runs
                // afterwards, so a description containing both "roller" and "belt" ends up as
                // Developer.
                if (Supp.Description.ToLower().Contains("roller"))
                {
                    Supp.Type = SupplyType.TransferRoller;
                }

                // Any description containing "belt", such as "Transfer Belt", is retyped as
                // Developer unless its type is already TonerWasteContainer.
                if (Supp.Description.ToLower().Contains("belt") &&
                    Supp.Type != (SupplyType.TonerWasteContainer))
                {
                    Supp.Type = SupplyType.Developer;
                }
            }
        }
    }
}
