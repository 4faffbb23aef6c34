/*
 * Reads page counters and the supplies table of one printer over SNMP and records the results
 * through Statistic against the device given to the constructor. LoadCountersList builds four
 * Counter objects from direct reads and passes each one to Statistic.AddCounter. LoadSuppliesList
 * reads the supply description column row by row until a read fails or returns an empty
 * description. It then makes several passes over _printerDevice.SuppliesList: colorant, capacity
 * and level, then part or serial number parsed from the description, then model-specific
 * overrides. Every pass after the first queries row i + 1 for list position i, so it depends on
 * the list order matching the SNMP row order.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Uses _printerDevice, OIDGeneral, oIDDescriptionInitial and hexToString, which it inherits
    /// from XeroxStatistics.
    /// </summary>
    public class XeroxPhaser5550DN : XeroxStatistics
    {
        public XeroxPhaser5550DN(PrinterDevice printerDevice)
            : base()
        {
            // Every SNMP read in both Load methods targets this device, and Statistic files every
            // counter and supply under it.
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            int value = 0;

            Counter totalCounter = new Counter(CounterType.PagesPrinted);
            // OIDGeneral is inherited, and the value read goes straight into Total without
            // touching Mono or Color.
            totalCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.BlackPrinted);

            value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);
            // The chained assignment sets both Mono and Total to the value read, and the next line
            // overwrites Total with Mono + Color. Total therefore ends up as the read value plus
            // whatever Color the new Counter starts with.
            totalCounter.Mono = totalCounter.Total = value;
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;

            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.BlackPrintsPrintedInColorJobs);

            value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice);
            totalCounter.Mono = totalCounter.Total = value;
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;

            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.ColorPrinted);

            value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);
            // Two reads make up this counter. For example, 1200 from the .31 OID goes into Color
            // and 300 from the .9 OID goes into Mono, giving Total 1500.
            totalCounter.Color = value;

            value = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            totalCounter.Mono = totalCounter.Total = value;
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;

            Statistic.AddCounter(_printerDevice, totalCounter);
        }

        public override void LoadSuppliesList()
        {
            // The row number is appended to this prefix as text, so index 3 appends "3".
            string oidsupply = this.oIDDescriptionInitial;

            bool isRead = true;
            int index = 1;
            // isRead is never cleared, so the loop ends only through its two breaks: an exception
            // from the read, or a description of length zero.
            while (isRead)
            {
                Supply newSupply = new Supply();
                try
                {
                    // Only a string or an OctetString response fills Description; any other type
                    // leaves Description as the new Supply holds it.
                    object _response = SnmpHelper.GetResponse(oidsupply + index, _printerDevice);
                    if (_response is string)
                    {
                        newSupply.Description = _response.ToString();

                        // The substitution runs on every description, so a literal "?" in a supply
                        // name also becomes "ç".
                        newSupply.Description =
                            newSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (_response is OctetString)
                    {
                        if (_response as OctetString != null)
                        {
                            // hexToString turns the octet string into text, and the same character
                            // substitutions are then applied to it.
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

                // A zero-length description marks the end of the table; supplies already added
                // stay in the list.
                if (newSupply.Description.Length == 0)
                {
                    break;
                }

                // AddSupply is called once per row in read order, and the later passes rely on
                // that order when they map list positions to rows.
                Statistic.AddSupply(_printerDevice, newSupply);
                index++;
            }

            string oidSuppColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // For list position i the colorant index is read from row i + 1. ClientControlID is
            // assigned only when that read succeeds.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply Supp = _printerDevice.SuppliesList[i];
                try
                {
                    Supp.ColorantIndex = SnmpHelper.GetResponseInt32(oidSuppColorantIndex + Convert.ToString(i + 1), _printerDevice);
                    Supp.ClientControlID = oidsupply + Convert.ToString(i + 1);
                }
                catch
                {
                    // A failed read stores 0, which the next pass treats the same as a
                    // device-reported index of 0.
                    Supp.ColorantIndex = 0;
                }
            }

            string oidSuppColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply Supp = _printerDevice.SuppliesList[i];

                try
                {
                    // Index 0 falls back to keyword matching on the lower-cased description,
                    // tested in the order black, cyan, magenta, yellow. So "Black/Cyan Kit" yields
                    // "black", and text with no keyword yields "NoApply".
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
                        // A nonzero index is looked up in the colorant table and stored as the
                        // response's ToString. Any exception in this block stores "NoApply".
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
                // Because 19 differs from 13, the outer test always passes when Unit is 19. In
                // effect a unit of 19 forces MaxCapacity to -2, for example 100 becomes -2, and
                // every other unit keeps the capacity read.
                if (Supp.Unit != 13 || Supp.MaxCapacity < 0)
                {
                    if (Supp.Unit == 19)
                    {
                        Supp.MaxCapacity = -2;
                    }
                }

                // The integer read is cast straight to SupplyType; C# accepts values that match no
                // member.
                Supp.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidSharedType + Convert.ToString(i + 1), _printerDevice);
                try
                {
                    Supp.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1),
                          _printerDevice);

                    // For unit 13, a level from 0 to 100 is multiplied by 3.09 and rounded: 100
                    // becomes 309, and 10 becomes 30.9 and then 31. The multiply-by-3 fallback
                    // runs only if that conversion throws.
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

                    // Any negative level other than -3 is replaced by a read from a separate OID,
                    // and StatusRemain copies it. The replacement value still goes through the two
                    // checks below.
                    if ((Supp.Level < 0) && (Supp.Level != -3))
                    {
                        Supp.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                        Supp.StatusRemain = Supp.Level;
                    }

                    // A level above 100 with no positive capacity collapses to -3. This also
                    // catches a unit-13 level scaled past 100, for example 40 becomes 124 when
                    // MaxCapacity is 0.
                    if ((Supp.Level > 100) && (Supp.MaxCapacity <= 0))
                    {
                        Supp.Level = -3;
                        Supp.StatusRemain = -3;
                    }

                    // A level above 100 measured against a capacity above 100 becomes a
                    // percentage. For example, Level 309 with MaxCapacity 1000 gives 30.9, which
                    // Convert.ToInt32 rounds to 31.
                    if ((Supp.Level > 100) && (Supp.MaxCapacity > 100))
                    {
                        Supp.StatusRemain = Convert.ToInt32(((double)Supp.Level / (double)Supp.MaxCapacity) * 100.0);
                    }
                }
                catch
                {
                    // An exception from the level read, the scaling or the replacement read sets
                    // the level to -999. The block below still sets StatusRemain.
                    Supp.Level = -999;
                }

                // CalcStatusSupply runs only for positive capacities outside unit 19. Since unit
                // 19 was forced to MaxCapacity -2 above, those supplies always reach the final
                // branch, which overwrites StatusRemain with Level.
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
            
            // Markers in each description are tested in a fixed order: "p/n", "s/n:crum", "s/n",
            // ", pn", the singular "reorder number", then "reorder numbers". The first match
            // decides. An exception anywhere inside clears PartNumber and leaves Description as it
            // stood at that moment.
            foreach (Supply Supp in _printerDevice.SuppliesList)
            {
                try
                {
                    if (Supp.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // Inicio is the position of the last space, so the part number is taken as
                        // the final word.
                        int Inicio = Supp.Description.LastIndexOf(" ");
                        int Quant = Supp.Description.Length;

                        if (Supp.Description.IndexOf("(") == -1)
                        {
                            // For example, "Black Toner Cartridge, P/N 106R01294" gives PartNumber
                            // "106R01294" and Description "Black Toner Cartridge (106R01294)". A
                            // description with no comma makes Substring(0, -1) throw, and the
                            // catch then clears PartNumber.
                            Quant = Supp.Description.Length - Inicio;
                            string PN = Supp.Description.Substring(Inicio, Quant).Trim();
                            Supp.PartNumber = PN;
                            Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                        }
                        else
                        {
                            if (Supp.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // With "110 v" present, the part number starts 14 characters
                                // before the last space and ends at the last "(". The continue
                                // also skips the comma and semicolon stripping at the bottom of
                                // the loop for this supply.
                                Inicio = Inicio - 14;
                                Quant = Supp.Description.LastIndexOf("(");
                                Supp.PartNumber = Supp.Description.Substring(Inicio, Quant - Inicio).Trim();
                                Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + " (" + Supp.PartNumber + ")";
                                continue;
                            }
                            // Quant becomes the distance from the last space to the first "(". If
                            // that "(" comes before the last space the length is negative, so
                            // Substring throws and PartNumber is cleared.
                            Quant = Supp.Description.IndexOf("(") - Inicio;
                        }

                        // The no-"(" path has just set PartNumber, so unless that value came out
                        // empty this block serves the "(" path.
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
                                // "genuine xerox" is 13 characters long, so with the phrase at
                                // index 0 the cut starts at index 14.
                                Inicio = Supp.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                Quant = Supp.Description.Length - Inicio;
                                Supp.Description = Supp.Description.Substring(Inicio, Quant).Trim();
                            }
                        }
                    }
                    else if (Supp.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int Inicio = Supp.Description.ToLower().IndexOf("s/n:crum");
                        // "s/n:crum" is 8 characters long, and adding 9 also skips the character
                        // after it. So "Drum S/N:CRUM 12345" gives SerialNumber "12345" and
                        // Description "Drum ", keeping its trailing space.
                        Supp.SerialNumber = Supp.Description.Substring(Inicio + 9);
                        Supp.Description = Supp.Description.Substring(0, Inicio);
                    }
                    else if (Supp.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int Inicio = Supp.Description.ToLower().IndexOf("s/n");
                        // Unlike the CRUM case, the serial number here keeps the "S/N" marker
                        // itself, and the description is not trimmed.
                        Supp.SerialNumber = Supp.Description.Substring(Inicio);
                        Supp.Description = Supp.Description.Substring(0, Inicio);
                    }
                    else if (Supp.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Uses the same last-word extraction as the "p/n" branch. When a "(" is
                        // present, though, only PartNumber is set and Description is left
                        // unchanged.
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
                        // The part number is the last word. The "(" here is appended with no
                        // leading space, and a description without a comma throws, which clears
                        // PartNumber.
                        Supp.PartNumber = Supp.Description.Substring(Supp.Description.LastIndexOf(" ")).Trim();
                        Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + "(" +
                                               Supp.PartNumber + ")";
                    }

                    else if (Supp.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (Supp.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // With "(standard capacity)" present, the part number is taken between
                            // the last space and the last comma. If that comma precedes the space,
                            // the length is negative and the catch clears PartNumber.
                            Supp.PartNumber = Supp.Description.Substring(Supp.Description.LastIndexOf(" "),
                                                                         Supp.Description.LastIndexOf(",") -
                                                                         Supp.Description.LastIndexOf(" ")).Trim().Replace(",","");
                        }
                        else
                        {
                            // Otherwise the part number is everything after the last comma.
                            Supp.PartNumber =
                                Supp.Description.Substring(Supp.Description.LastIndexOf(",") + 1).Trim();
                        }
                        // In both sub-cases the description is cut at its first comma, and the
                        // part number is appended in parentheses.
                        Supp.Description = Supp.Description.Substring(0, Supp.Description.IndexOf(",")) + "(" +
                                               Supp.PartNumber + ")";
                    }
                }
                catch
                {
                    // Description keeps whatever value it held when the exception was thrown.
                    Supp.PartNumber = "";
                }

                // Commas and semicolons are stripped from every part number except those finished
                // by a "110 v" continue.
                Supp.PartNumber = Supp.PartNumber.Replace(",", "").Replace(";", "");

            }

            foreach (Supply Supp in _printerDevice.SuppliesList)
            {
                // The comparison is exact and case-sensitive. It runs after the status values were
                // derived, so the 35000 capacity does not feed into the StatusRemain computed
                // above.
                if(Supp.PartNumber == "106R01294")
                {
                    Supp.MaxCapacity = 35000;
                }

                // Waste-box supplies are retyped and given "Black" with a capital B, unlike the
                // lower-case values set by keyword matching.
                if(Supp.Type == SupplyType.tonerWasteBox)
                {
                    Supp.Type = SupplyType.maintenanceKitTonerAndTransferUnit;
                    Supp.ColorantValue = "Black";
                }
            }




        }
    }
}
