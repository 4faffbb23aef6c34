/*
 * Collects supplies and counters for one family of Xerox models over SNMP. LoadSuppliesList makes
 * three passes. First it walks the supply description column, reads each row's type, colorant,
 * level, unit and capacity, normalises unusual level values and adds the Supply. Next it goes over
 * the device's supply list, pulls part and serial numbers out of the descriptions, fills
 * capacities from a part-number table and computes status. Last it retypes marker supplies as
 * maintenance kits. Counters come from the base class, with the Total split cleared and the copy
 * counter replaced.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxD95 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read here is sent to.
        /// </summary>
        public XeroxD95(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Maps a colorant name to a fixed label by case-insensitive substring search, trying
        /// black, cyan, magenta, yellow, white, red, green and blue in that order and falling back
        /// to "NoApply". The first hit wins, so "Black/Red" gives "Black". Some Spanish and
        /// Portuguese spellings are accepted for black, cyan and yellow.
        /// </summary>
        string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") ||
                lexColorValue.ToLower().Contains("preto"))
                return "Black";
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            return "NoApply";
        }

        public override void LoadSuppliesList()
        {
            // description_OID has no trailing dot because it is the get-next start point and is
            // overwritten with each returned row OID. The other prefixes end in a dot and take a
            // supply id, except color_OID, which takes a colorant index.
            string
                description_OID = ".1.3.6.1.2.1.43.11.1.1.6.1",            
                maxCapacity_OID = ".1.3.6.1.2.1.43.11.1.1.8.1.",
                level_OID = ".1.3.6.1.2.1.43.11.1.1.9.1.",
                type_OID = ".1.3.6.1.2.1.43.11.1.1.5.1.",
                unit_OID = ".1.3.6.1.2.1.43.11.1.1.7.1.",
                color_OID = ".1.3.6.1.2.1.43.12.1.1.4.1.";//Extraer un color válido
            while (true)
            {
                Supply s = new Supply();
                try
                {
                    // GetNextResponse moves description_OID to the next row; leaving the
                    // description column ends the walk, and so does any exception in this block.
                    s.Description = SnmpHelper.GetNextResponse(ref description_OID, _printerDevice).ToString();
                    if (description_OID.Contains("1.3.6.1.2.1.43.11.1.1.6.1") == false) break;
                    if (s.Description != null)
                    {
                        s.Description = s.Description.Replace("?", "ç").Replace("‡","ç").Replace("Æ", "ã");
                        // The supply id is the last arc of the returned OID, so "...6.1.3" gives
                        // 3, and it also becomes the ClientControlID.
                        int id = Convert.ToInt32(description_OID.Substring(description_OID.LastIndexOf(".") + 1));
                        s.ClientControlID = id.ToString();
                        s.Type = (SupplyType)SnmpHelper.GetResponseInt32(type_OID + id.ToString(), _printerDevice);
                        s.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + id.ToString(), _printerDevice);
                        // The colour name is looked up in the colorant table by the supply's
                        // colorant index, not by its supply id.
                        s.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(color_OID + s.ColorantIndex.ToString(), _printerDevice).ToString());
                        s.Level = SnmpHelper.GetResponseInt32(level_OID + id.ToString(), _printerDevice);
                        s.Unit = SnmpHelper.GetResponseInt32(unit_OID + id.ToString(), _printerDevice);
                        s.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacity_OID + id.ToString(), _printerDevice);
                        // For unit 19 the capacity is forced to -2 before the checks below, so a
                        // level above 100 then takes the -3 branch.
                        if (s.Unit == 19)
                            s.MaxCapacity = -2;
                        // Any failure during these level adjustments sets Level to -999, and the
                        // supply is still added.
                        try
                        {
                            // A negative level other than -3 is replaced by a value from a vendor
                            // OID, and that value also becomes StatusRemain.
                            if (s.Level < 0 && s.Level != -3)
                            {
                                s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                s.StatusRemain = s.Level;
                            }
                            // A level above 100 with no positive capacity becomes -3 for both
                            // Level and StatusRemain.
                            if (s.Level > 100 && s.MaxCapacity <= 0)
                            {
                                s.Level = -3;
                                s.StatusRemain = -3;
                            }
                            // A level above 100 against a capacity above 100 becomes a rounded
                            // percentage, so 4500 of 9000 gives 50, and capacity is then set to
                            // -2.
                            if (s.Level > 100 && s.MaxCapacity > 100)
                            {
                                s.StatusRemain = Convert.ToInt32(((double)s.Level / (double)s.MaxCapacity) * 100);
                                s.MaxCapacity = -2;
                            }
                        }
                        catch { s.Level = -999; }
                    }
                }
                catch
                {
                    break;
                }
                // An empty description ends the walk without adding that supply.
                if (s.Description.Length == 0) break; 
                Statistic.AddSupply(_printerDevice, s);
            }           
            // Second pass over each supply the device holds. Each description is tested for
            // markers in the order p/n, sn, s/n:crum, s/n, ", pn", reorder number and reorder
            // numbers, and only the first match is parsed. Any exception, such as a description
            // with no comma, clears PartNumber.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                try
                {
                    if (s.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int iDescMax;
                        int iStart = s.Description.LastIndexOf(" ");
                        if (s.Description.IndexOf("(") == -1)
                        {
                            // With no parenthesis, the part number is the text after the last
                            // space; for example, "Toner Cartridge, P/N 106R01218" gives part
                            // number "106R01218" and description "Toner Cartridge (106R01218)".
                            iDescMax = s.Description.Length - iStart;
                            s.PartNumber = s.Description.Substring(iStart, iDescMax).Trim();
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                        else if (s.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            // With "110 v" present, the start moves 14 characters before the last
                            // space and the part number runs up to the last "(". The continue then
                            // skips the capacity table and status steps for this supply.
                            iStart -= 14;
                            iDescMax = s.Description.LastIndexOf("(");
                            s.PartNumber = s.Description.Substring(iStart, iDescMax - iStart).Trim();
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                            continue;
                        }
                        else
                        {
                            // Otherwise the part number ends at the first "(", and it is extracted
                            // below only if PartNumber is still empty.
                            iDescMax = s.Description.IndexOf("(") - iStart;
                        }
                        if (s.PartNumber.Length == 0)
                        {
                            s.PartNumber = s.Description.Substring(iStart, iDescMax).Trim();
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                            // The "genuine xerox" check and the search for where the text
                            // starts both run on the rebuilt description in lowercase.
                            if (s.Description.ToLower().IndexOf("108r00723") == -1 &&
                                s.Description.ToLower().IndexOf("108r00724") == -1 &&
                                s.Description.ToLower().IndexOf("108r00725") == -1 &&
                                s.Description.ToLower().IndexOf("108r00727") == -1 &&
                                s.Description.ToLower().IndexOf("108r00676") == -1 &&
                                s.Description.ToLower().IndexOf("109r00754") == -1 &&
                                s.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // Unless the part number is one of those listed, the description
                                // keeps only the text after "genuine xerox" plus one following
                                // character, 14 characters in all.
                                iStart = s.Description.ToLower().IndexOf("genuine xerox") + 14;
                                iDescMax =
                                    s.Description.Length - iStart;
                                s.Description = s.Description.Substring(iStart, iDescMax).Trim();
                            }
                        }
                    }
                    else if (s.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Everything after the first "sn" becomes the serial number, and
                        // semicolons in the rest become spaces. Any description containing "sn"
                        // lands here, before the s/n tests.
                        int inicioSN = s.Description.ToLower().IndexOf("sn");
                        s.SerialNumber = s.Description.Substring(inicioSN + 2);
                        s.Description = s.Description.Substring(0, inicioSN);
                        s.Description = s.Description.Replace(";", " ");
                    }
                    else if (s.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int desde = s.Description.ToLower().IndexOf("s/n:crum");
                        // The offset 9 skips the 8-character marker and one more character.
                        s.SerialNumber = s.Description.Substring(desde + 9);
                        s.Description = s.Description.Substring(0, desde);
                    }
                    else if (s.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int inicioSN = s.Description.ToLower().IndexOf("s/n");
                        // The serial number keeps the "s/n" marker itself, because the substring
                        // starts at it.
                        s.SerialNumber = s.Description.Substring(inicioSN);
                        s.Description = s.Description.Substring(0, inicioSN);
                    }
                    else if (s.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        int iDescMax;
                        // Same split as the p/n branch, except that the part number is always
                        // taken from the computed range.
                        int iStart = s.Description.LastIndexOf(" ");
                        if (s.Description.IndexOf("(") == -1)
                        {
                            iDescMax = s.Description.Length - iStart;
                        }
                        else if (s.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            iStart -= 14;
                            iDescMax = s.Description.LastIndexOf("(");
                            s.PartNumber = s.Description.Substring(iStart, iDescMax - iStart).Trim();
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                            continue;
                        }
                        else
                        {
                            iDescMax = s.Description.IndexOf("(") - iStart;
                        }
                        s.PartNumber = s.Description.Substring(iStart, iDescMax).Trim();
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                    }
                    else if (s.Description.ToLower().IndexOf("reorder number") > -1 && s.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word is the part number and is appended without a space to the
                        // text before the first comma; for example, "Drum, reorder number X1"
                        // gives "Drum(X1)".
                        s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" ")).Trim();
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + "(" + s.PartNumber + ")";
                    }
                    else if(s.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // For standard capacity the part number lies between the last space and
                        // the last comma; otherwise it is the text after the last comma.
                        if(s.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" "), s.Description.LastIndexOf(",") - s.Description.LastIndexOf(" ")).Trim().Replace(",","");
                        }
                        else
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(",") + 1).Trim();
                        }
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + "(" + s.PartNumber + ")";
                    }
                }
                catch { s.PartNumber = ""; }
                // Commas and semicolons are stripped so the table lookup below compares bare part
                // numbers.
                s.PartNumber = s.PartNumber.Replace(",", "").Replace(";","");
                if (s.PartNumber.Length > 0)
                {
                    // For WorkCentre 6400X toner the device's capacity is kept. Otherwise a listed
                    // part number overrides MaxCapacity from this table, and an unlisted one keeps
                    // its value.
                    if(_printerDevice.Model.ToLower() == "workcentre 6400x" && s.Type == SupplyType.Toner)
                    {
                       //No poner Máx. Capacidad
                    }
                    else
                    {
                        switch (s.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                s.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                s.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                s.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                s.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                s.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                s.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                s.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                s.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                s.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                s.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                s.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                s.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                s.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                s.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                s.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                s.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                s.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":
                                s.MaxCapacity = 600000;
                                break;
                        }
                    }                   
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    if (s.Description.ToLower().Contains("toner"))
                    {
                        s.MaxCapacity = 12000;
                    }
                    else if (s.Description.ToLower().Contains("drum"))
                    {
                        s.MaxCapacity = 22000;
                    }
                }
                // Status is computed from capacity only for units other than 19 with a positive
                // capacity. A unit-7 supply with zero capacity and a level above 100 is marked -3.
                // Otherwise a non-positive StatusRemain is filled with the raw Level.
                if (s.Unit != 19 && s.MaxCapacity > 0)
                {
                    s.CalcStatusSupply();
                }
                else if (s.MaxCapacity == 0 && s.Level > 100 && s.Unit == 7)
                {
                    s.StatusRemain = -3;
                    s.Level = -3;
                }
                else if (s.StatusRemain <= 0)
                {
                    s.StatusRemain = s.Level;
                }
            }           
            // Runs after status is computed, so the capacity read here for maintenance kits is not
            // used by CalcStatusSupply in this method. It is always read from supply row 6.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.MARKER_SUPPLY)
                {
                    s.Type = SupplyType.MAINTENANCE_KIT;
                    s.MaxCapacity =
                        SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The Total counter keeps its total but has Mono and Color cleared, and every
            // COPIED_PAGES counter gets one OID value as both Mono and Total.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.Total)
                {
                    c.Mono = 0;
                    c.Color = 0;

                }
                if (c.Type == CounterType.COPIED_PAGES)
                {
                    c.Total = (c.Mono =
                        SnmpHelper.GetResponseInt32(
                        ".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.39", _printerDevice));
                }
            }
        }


    }
}
