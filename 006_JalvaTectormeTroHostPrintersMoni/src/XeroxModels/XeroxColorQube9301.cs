/*
 * Reads the supply levels and usage counters of one printer over SNMP and records them against
 * that printer's device object. The constructor stores the device in the shared base field, which
 * every method below then uses for its SNMP calls. LoadSuppliesList has two passes. First it walks
 * one column of a supply table, queries the other columns for each row and adjusts the levels
 * before adding each supply. Then it goes over the device's supply list, parses part and serial
 * numbers out of the descriptions, applies fixed capacities by part number and settles each status
 * value. LoadCountersList first calls GetSubUnit to find table row indices by their description
 * text, then reads counters at a base prefix plus row plus ".20." plus a counter id, summing
 * several readings into each Counter it records.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    using System;
    using System.Collections.Generic;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    /// <summary>
    /// This class was created to monitor The Xerox ColorQube 9201
    /// and 9301 printers.
    /// </summary>
    internal class XeroxColorQube9301 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device in the base class field, which both loaders need before they can send
        /// any query.
        /// </summary>
        public XeroxColorQube9301(PrinterDevice device)
        {
            this._printerDevice = device;
        }

        #region Load Supplies Status List
        /// <summary>
        /// Enumerates the device's supplies with SNMP get-next, adding each one through
        /// Statistic.AddSupply. It then post-processes every entry in
        /// this._printerDevice.SuppliesList to derive part numbers, serial numbers, capacities and
        /// status.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The description OID is the walk cursor and is overwritten on each step. The other
            // strings end in a dot so a row or colorant index can be appended directly.
            string lexSupplieDesc = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string lexOIDFilzPath = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string lexOIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string lexOIDSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string lexOIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string lexOIDColorValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string lexOIDColorIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // The loop ends on the first of these: the walk leaving the description column, any
            // exception outside the inner level block, or an empty description. Supplies added
            // before the stop are kept.
            while (true)
            {
                // A fresh Supply is built each iteration, so each object handed to AddSupply is
                // distinct.
                var p = new Supply();

                try
                {
                    // GetNextResponse takes the OID by ref and moves it to the OID that answered,
                    // which is what advances the walk.
                    p.Description = SnmpHelper.GetNextResponse(ref lexSupplieDesc, base._printerDevice).ToString();

                    // Once the returned OID no longer contains the description column prefix, the
                    // walk has reached another column or table, and the loop ends.
                    if (!lexSupplieDesc.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    {
                        break;
                    }

                    if (p.Description != null)
                    {
                        // Replaces three specific characters in the device text with accented
                        // letters before the description is stored or parsed.
                        p.Description = p.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last OID segment. For example,
                        // ".1.3.6.1.2.1.43.11.1.1.6.1.3" gives 3, and the type query then goes to
                        // ".1.3.6.1.2.1.43.11.1.1.5.1.3".
                        int lexIndex = Convert.ToInt32(lexSupplieDesc.Substring(lexSupplieDesc.LastIndexOf(".") + 1));
                        p.ClientControlID = lexIndex.ToString();
                        p.Type = (SupplyType)SnmpHelper.GetResponseInt32((lexOIDSupplyType + lexIndex), base._printerDevice);
                        p.ColorantIndex = SnmpHelper.GetResponseInt32((lexOIDColorIndex + lexIndex), base._printerDevice);
                        // The colour name is read from a different table, keyed by the colorant
                        // index just fetched rather than the supply row. GetColorantValue then
                        // maps it to a fixed English name.
                        p.ColorantValue = this.GetColorantValue(SnmpHelper.GetResponse((lexOIDColorValue + p.ColorantIndex), base._printerDevice).ToString());
                        p.Level = SnmpHelper.GetResponseInt32((lexOIDLevel + lexIndex), base._printerDevice);
                        p.Unit = SnmpHelper.GetResponseInt32((lexOIDUnit + lexIndex), base._printerDevice);
                        p.MaxCapacity = SnmpHelper.GetResponseInt32((lexOIDFilzPath + lexIndex), base._printerDevice);
                        try
                        {
                            // A negative level other than the -3 sentinel is replaced by a single
                            // scalar from a fixed OID, and that value is also used as the
                            // remaining status.
                            if (p.Level < 0 && p.Level != -3)
                            {
                                p.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", base._printerDevice);
                                p.StatusRemain = p.Level;
                            }
                            // With a level above 100 and no usable capacity, the level cannot be a
                            // percentage, so both fields get the -3 sentinel.
                            if (p.Level > 100 && p.MaxCapacity <= 0)
                            {
                                p.Level = -3;
                                p.StatusRemain = -3;
                            }
                            // A level above 100 with a capacity above 100 is turned into a
                            // percentage. For example, level 1500 of capacity 6000 gives
                            // 1500/6000*100 = 25. Capacity is then set to -2 so the final status
                            // step does not recompute it.
                            if (p.Level > 100 && p.MaxCapacity > 100)
                            {
                                p.StatusRemain = Convert.ToInt32(((double) p.Level/p.MaxCapacity)*100);
                                p.MaxCapacity = -2;
                            }
                            // Unit 19 also forces capacity to -2. The second pass also skips
                            // CalcStatusSupply for unit 19, even if a part-number capacity is
                            // assigned.
                            if (p.Unit == 19) //Ounce
                            {
                                p.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // Any failure while adjusting marks the level as -999. The supply is
                            // still added.
                            p.Level = -999;    // Erro
                        }
                    }
                }
                catch
                {
                    // Any SNMP or conversion failure above ends the whole walk, not just this row.
                    break;
                }

                // An empty description is treated as the end of the supply list.
                if (p.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(base._printerDevice, p);
            }

            //Normalize part number
            foreach (var item in this._printerDevice.SuppliesList)
            {
                // Parsing failures are caught per supply, which blanks its part number and lets
                // the capacity and status steps below still run.
                try
                {
                    // Descriptions carrying a "p/n" marker take the part-number path. All other
                    // descriptions fall through to the serial-number and reorder-number checks in
                    // order.
                    if (item.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // NumPos is the last space, so the part number is taken as the final word
                        // of the description.
                        int NumPos = item.Description.LastIndexOf(" ");
                        int PNTam = item.Description.Length;
                        if (item.Description.IndexOf("(") == -1)
                        {
                            // With no parenthesis, the part number runs from the last space to the
                            // end. For example, "Toner, P/N ABC1" gives PN "ABC1" and description
                            // "Toner (ABC1)". This needs a comma, because the description is cut
                            // at the first one.
                            PNTam = (item.Description.Length) - NumPos;
                            string PN = item.Description.Substring(NumPos, PNTam).Trim();
                            item.PartNumber = PN;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        }
                        else
                        {
                            // For descriptions containing "110 v", the part number is taken from
                            // 14 characters before the last space up to the last "(".
                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                NumPos = NumPos - 14;
                                PNTam = item.Description.LastIndexOf("(");
                                item.PartNumber = item.Description.Substring(NumPos, PNTam - NumPos).Trim();
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                            }
                            // PNTam is recomputed as the span from the last space to the first
                            // "(", for the fallback extraction below.
                            PNTam = item.Description.IndexOf("(") - NumPos;
                        }
                        // Runs when neither earlier step produced a part number, using the NumPos
                        // and PNTam left from the branch above.
                        if (item.PartNumber.Length == 0)
                        {
                            string PN = item.Description.Substring(NumPos, PNTam).Trim();
                            item.PartNumber = PN;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                            // Only descriptions that mention none of these six part numbers go on
                            // to have the brand prefix removed.
                            if (item.Description.ToLower().IndexOf("108r00723") == -1 &&
                                item.Description.ToLower().IndexOf("108r00724") == -1 &&
                                item.Description.ToLower().IndexOf("108r00725") == -1 &&
                                item.Description.ToLower().IndexOf("108r00727") == -1 &&
                                item.Description.ToLower().IndexOf("108r00676") == -1 &&
                                item.Description.ToLower().IndexOf("109r00754") == -1)
                            {
                                {
                                    // When the brand phrase is present, the description is cut
                                    // down to the text after it.
                                    if (item.Description.ToLower().IndexOf("genuine xerox") > -1)
                                    {
                                        // The match and the position are both found on a
                                        // lowercased copy.
                                        NumPos = item.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                        // The skip is the phrase length (13) plus 1 for the
                                        // following space. With the phrase at index 0, NumPos is
                                        // 14.
                                        PNTam = item.Description.Length - NumPos;

                                        item.Description = item.Description.Substring(NumPos, PNTam).Trim();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The first occurrence of the letters "sn" splits the text: after them is
                        // the serial number, before them is the description. Because this is
                        // checked first, the "s/n" forms below only apply when no "sn" appears
                        // anywhere.
                        if (item.Description.ToLower().IndexOf("sn") > -1)
                        {
                            int lexStart = item.Description.ToLower().IndexOf("sn");
                            // Adding 2 skips just the two matched letters, so any separator after
                            // them stays in the serial number.
                            item.SerialNumber = item.Description.Substring(lexStart + 2);
                            item.Description = item.Description.Substring(0, lexStart);
                            // Semicolons left in the remaining description become spaces.
                            item.Description = item.Description.Replace(";", " ");
                        }
                        else
                        {
                            if (item.Description.ToLower().IndexOf("s/n:crum") > -1)
                            {
                                int lexStart = item.Description.ToLower().IndexOf("s/n:crum");
                                // "s/n:crum" is 8 characters long, so adding 9 also drops the one
                                // character after it.
                                item.SerialNumber = item.Description.Substring(lexStart + 9);
                                item.Description = item.Description.Substring(0, lexStart);
                            }
                            else
                            {
                                if (item.Description.ToLower().IndexOf("s/n") > -1)
                                {
                                    int lexStart = item.Description.ToLower().IndexOf("s/n");
                                    // The serial number starts at the match itself, so it keeps
                                    // the "s/n" prefix.
                                    item.SerialNumber = item.Description.Substring(lexStart);
                                    item.Description = item.Description.Substring(0, lexStart);
                                }
                                else
                                {
                                    // Same part-number parsing as the "p/n" branch.
                                    if (item.Description.ToLower().IndexOf(", pn") > -1)
                                    {
                                        int NumPos = item.Description.LastIndexOf(" ");
                                        int PNTam = item.Description.Length;
                                        if (item.Description.IndexOf("(") == -1)
                                        {
                                            PNTam = (item.Description.Length) - NumPos;
                                            string PN = item.Description.Substring(NumPos, PNTam).Trim();
                                            item.PartNumber = PN;
                                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                        }
                                        else
                                        {
                                            // Same "110 v" rule as the "p/n" branch: the part
                                            // number starts 14 characters before the last space
                                            // and ends at the last "(".
                                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                                            {
                                                NumPos = NumPos - 14;
                                                PNTam = item.Description.LastIndexOf("(");
                                                item.PartNumber = item.Description.Substring(NumPos, PNTam - NumPos).Trim();
                                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                            }
                                            // The part number runs from the last space up to the
                                            // first "(".
                                            PNTam = item.Description.IndexOf("(") - NumPos;
                                            // The description is rewritten only when the "110 v"
                                            // step did not already set a part number.
                                            if (item.PartNumber.Length == 0)
                                            {
                                                item.PartNumber = item.Description.Substring(NumPos, PNTam).Trim();
                                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The singular form excludes the plural, which is handled
                                        // by the next branch.
                                        if (item.Description.ToLower().IndexOf("reorder number") > -1 &&
                                            item.Description.ToLower().IndexOf("reorder numbers") == -1)
                                        {
                                            // The part number is the last word, and the
                                            // description becomes the text before the first comma
                                            // plus the part number in parentheses, with no space
                                            // before "(".
                                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" ")).Trim();
                                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";
                                        }
                                        else
                                        {
                                            // Plural reorder lists hold more than one number, and
                                            // the one chosen depends on whether the capacity
                                            // marker is present.
                                            if (item.Description.ToLower().IndexOf("reorder numbers") > -1)
                                            {
                                                if(item.Description.ToLower().IndexOf("(standard capacity)") > -1)
                                                {
                                                    // With the standard-capacity marker, the part number
                                                    // is the text between the last space and the last
                                                    // comma, with any remaining commas stripped.
                                                    item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" "), item.Description.LastIndexOf(",") - item.Description.LastIndexOf(" ")).Trim().Replace(",","");
                                                }
                                                else
                                                    item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(",") + 1).Trim();

                                                // The description is rebuilt as the text before the
                                                // first comma plus "(" part number ")".
                                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // A failure anywhere in the parsing leaves an empty part number, so the
                    // capacity table below is skipped for this supply.
                    item.PartNumber = "";
                }

                // Commas and semicolons left over from the split are removed, so the lowercase
                // switch compares only the bare code.
                item.PartNumber = item.PartNumber.Replace(",", "").Replace(";", "");

                // Only supplies with a part number can get a fixed capacity from the table.
                // Without one, there is only the model-based fallback in the else branch.
                if (item.PartNumber.Length > 0)
                {
                    // Image-unit supplies on the one model string checked here keep their
                    // device-reported capacity. For every other supply, known part numbers
                    // override it.
                    if (this._printerDevice.Model.ToLower() != "workcentre 6400x" ||
                        item.Type != SupplyType.ImageUnit)
                    {
                        // Matching is done on the lowercased part number, so device text in any
                        // letter case maps to the same entry.
                        switch (item.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                item.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                item.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                item.MaxCapacity = 1000;
                                break;
                            case "108r00723": //XEROX PHASER 5550 CYAN TONER 3K
                            case "108r00724": //XEROX PHASER 5550 YELLOW TONER 3K
                            case "108r00725": //XEROX PHASER 5550 MAGENTA TONER 3K
                            case "108r00727": //XEROX PHASER 5550 K BLACK TONER 3K
                                item.MaxCapacity = 3400;
                                break;
                            case "113r00711": //XEROX WC 7132/7232/7242 BLACK TONER 10K
                            case "108r00796": //XEROX PHASER 6700 BLACK TONER 10K
                            case "108r00675": //XEROX PHASER 7500 BLACK TONER 10K
                                item.MaxCapacity = 10000;
                                break;
                            case "113r00712": //XEROX WC 7132/7232/7242 CMY TONER 19K
                                item.MaxCapacity = 19000;
                                break;
                            case "108r00717": //XEROX WC 7132/7232/7242 IU 200K CIAN
                            case "108r00718": //XEROX WC 7132/7232/7242 IU 200K BLACK, MAGENTA E YELLOW
                                item.MaxCapacity = 200000;
                                break;
                            case "006r01275": //XEROX WC Pro 423/428/433/438/440/445/ SE 8573/8588/8556 TROLLEY
                                item.MaxCapacity = 20000;
                                break;
                            case "106r01294": //XEROX WC 412X/415X/420X/425X/426X/428 BLACK TONER 35K
                                item.MaxCapacity = 35000;
                                break;
                            case "108r00746": //XEROX WC 412X/415X/420X/425X/426X/428 BLACK IU HC
                            case "108r00747": //XEROX WC 412X/415X/420X/425X/426X/428 CIAN IU
                            case "108r00748": //XEROX WC 412X/415X/420X/425X/426X/428 YELLOW IU
                            case "108r00749": //XEROX WC 412X/415X/420X/425X/426X/428 MAGENTA IU
                            case "106r01317": //XEROX WC 412X/415X/420X/425X/426X/428I BLACK CARTRIDGE TONER
                            case "106r01318": //XEROX WC 412X/415X/420X/425X/426X/428I CMY CARTRIDGE TONER
                            case "106r01319": //XEROX WC 412X/415X/420X/425X/426X/428I CMY CARTRIDGE TONER
                                item.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676": //XEROX PHASER XEROX PHASER 7500 YELLOW TONER 30K
                            case "108r00774": //XEROX PHASER 6700 YELLOW TONER 30000
                            case "108r00775": //XEROX PHASER 6700 MAGENTA TONER 30000
                            case "108r00776": //XEROX PHASER 6700 CYAN TONER 30000
                            case "108r00777": //XEROX PHASER 6700 BLACK TONER 30000
                                item.MaxCapacity = 30000;
                                break;
                            case "106r01218": //XEROX WC 7328/7335/7345/7346 TONER CMY 12.480
                            case "106r01219": //XEROX WC 7328/7335/7345/7346 TONER PRETO 12.480
                            case "106r01220": //XEROX WC 7328/7335/7345/7346 TONER CMY 12.480
                            case "106r01316": //XEROX WC 7328/7335/7345/7346 TONER BK 12.480
                                item.MaxCapacity = 12000;
                                break;
                            case "106r01221": //XEROX WC 7328/7335/7345/7346 TONER 18.000
                                item.MaxCapacity = 18000;
                                break;
                            case "115r00055": //XEROX WC 7325/7328/7335/7342/7345/7346 BLACK IU
                            case "115r00056": //XEROX WC 7325/7328/7335/7342/7345/7346 CMY IU
                                item.MaxCapacity = 100000;
                                break;
                            case "115r00059": //XEROX WC 7325/7328/7335/7342/7345/7346 TRANSFER IU
                                item.MaxCapacity = 150000;
                                break;
                            case "106r01368": //XEROX WC 6400 BLACK TONER 22K
                                item.MaxCapacity = 22000;
                                break;
                            case "108r00815": //XEROX WC 6400 CMY IU
                            case "108r00816": //XEROX WC 6400 BK IU
                                item.MaxCapacity = 120000;
                                break;
                            case "604k62200": //XEROX WC 7428/34,7435/45/46,7556 CMY IU
                            case "604k62210": //XEROX WC 7428/34,7435/45/46,7556 BK IU
                                item.MaxCapacity = 600000;
                                break;
                            // Unlisted part numbers leave MaxCapacity as set in the first pass,
                            // including the -2 or -3 markers.
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Without a part number, one model family gets a capacity chosen by whether
                    // the description mentions toner or drum. Other supplies keep their device
                    // value.
                    if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                    {
                        if (item.Description.ToLower().Contains("toner"))
                        {
                            item.MaxCapacity = 12000;
                        }
                        else if (item.Description.ToLower().Contains("drum"))
                        {
                            item.MaxCapacity = 22000;
                        }
                    }
                }

                // CalcStatusSupply runs only with a positive capacity and a unit other than 19.
                // The -2 set in the first pass routes a supply to the else branches, unless the
                // capacity table replaced it.
                if (item.Unit != 19 && item.MaxCapacity > 0)
                {
                    item.CalcStatusSupply();
                }
                else if (item.MaxCapacity == 0 && item.Level > 100 && item.Unit == 7)
                {
                    //Versão antiga do Color Qube, MaxCapacity = 0 e Level > 100 e Unit = 7 (NONE)
                    item.StatusRemain = -3;
                    item.Level = -3;
                }
                else
                {
                    // When no status was set yet, the raw level is used as the remaining status.
                    // For example, level 40 gives StatusRemain 40.
                    if (item.StatusRemain <= 0)
                    {
                        item.StatusRemain = item.Level;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a device colour string to one of eight fixed names by lowercase substring, checked
        /// in order. The first match wins, so text containing both "cyan" and "black" yields
        /// "Black".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            // Black, cyan and yellow also accept other-language spellings. Magenta and the later
            // colours match only the English word.
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            if (lexColorValue.ToLower().IndexOf("white") > -1)
            {
                return "White";
            }
            // This is a plain substring test, so any text containing "red" maps to "Red" unless an
            // earlier colour already matched.
            if (lexColorValue.ToLower().IndexOf("red") > -1)
            {
                return "Red";
            }
            if (lexColorValue.ToLower().IndexOf("green") > -1)
            {
                return "Green";
            }
            if (lexColorValue.ToLower().IndexOf("blue") > -1)
            {
                return "Blue";
            }
            // "NoApply" is the result for any string that matches none of the listed words,
            // including an empty one.
            return "NoApply";
        }

        #endregion

        #region Load Meter
        /// <summary>
        /// Builds the usage counters. Each Counter reads one or more SNMP integers, its Total is
        /// set from them, and it is recorded with Statistic.AddCounter. Which counters are recorded
        /// depends on the row indices found by GetSubUnit.
        /// </summary>
        public override void LoadCountersList()
        {
            // This array is replaced by GetSubUnit's five-element result, so only indexes 0 to 4
            // are read below.
            string[] lexSubUnit = new string[6];
            // Row 1 is fixed and is used for the general print, copy and production counters,
            // whatever GetSubUnit finds.
            string lexUnicBriefFiscalNumber = "1";           // OID Unic Fiscal
            string lexCopyFiscal = string.Empty;        // OID Brief Copy Fiscal
            string lexCopyNonFiscal = string.Empty; // OID Brief Copy Non Fiscal
            string lexScanner = string.Empty;       // OID Brief Scanner
            string lexFax = string.Empty;           // OID Brief Fax
            string lexFaxExternal = string.Empty;   // OID Brief Fax


            // The walk start has no leading dot. GetSubUnit adds one when it fetches each value.
            string lexhrDesc = "1.3.6.1.2.1.25.3.2.1.3";    // OID Separator Brief

            // GetSubUnit fills every slot with "0" when no match is found. The copy and scanner
            // slots treat "0" as not found; the others query row "0".
            lexSubUnit = this.GetSubUnit(lexhrDesc);        // Separete Fiscal / Non Fiscal

            #region Determine Fiscal Brief

            // Copies each slot into its named row string. A string left empty means its counters
            // are skipped or not queried.
            try
            {
                lexUnicBriefFiscalNumber = "1";
                // Slot 0 holds the row whose description mentions "copy".
                if (lexSubUnit[0] != null && lexSubUnit[0].Length > 0 && lexSubUnit[0] != "0") // Copia Fiscal
                {
                    lexCopyFiscal = lexSubUnit[0];
                }
                // Slot 1 holds the fax row without "internet" in its description, and slot 2 the
                // one with it.
                if (lexSubUnit[1] != null && lexSubUnit[1].Length > 0) // Fax Fiscal
                {
                    lexFax = lexSubUnit[1];
                }
                if (lexSubUnit[2] != null && lexSubUnit[2].Length > 0) // Fax Externo
                {
                    lexFaxExternal = lexSubUnit[2];
                }
                if (lexSubUnit[3] != null && lexSubUnit[3].Length > 0 && lexSubUnit[3] != "0") // Scanner
                {
                    lexScanner = lexSubUnit[3];
                }
                if (lexSubUnit[4] != null && lexSubUnit[4].Length > 0) // Copia Não Fiscal
                {
                    lexCopyNonFiscal = lexSubUnit[4];
                }

            }
            catch
            {
            }
            #endregion

            // The accounting total comes from the base class OID on its own, not from the
            // row-indexed table.
            var counter = new Counter(CounterType.TotalAccountments);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral,
                                                        this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            // The real-print counter sums three mono ids and two colour ids from row 1. Its Total
            // is the mono plus colour sum rather than a separate reading.
            counter = new Counter(CounterType.PrintsReal);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.7", this._printerDevice); // Real Mono
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.73", this._printerDevice); // Real Mono
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.74", this._printerDevice); // Real Mono

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.29", this._printerDevice); // Real Color
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.72", this._printerDevice); // Real Color

            // A new Counter is created before each AddCounter, so objects already recorded are not
            // changed by later assignments.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // Copy-print totals are recorded only when a copy row was found.
            if (lexCopyFiscal.Length > 0)
            {
                counter = new Counter(CounterType.TotalCopyPrints);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexCopyFiscal + ".20.3", this._printerDevice);  // Total Copia Mono Fiscal
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexCopyFiscal + ".20.25", this._printerDevice); // Total Copia Color Fiscal

                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            }
            // Total prints are built in two steps: first the copy row's print ids, if there is a
            // copy row, then row 1's print ids are added on top.
            counter = new Counter(CounterType.TotalPrints);
            if (lexCopyFiscal.Length > 0)
            {
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexCopyFiscal + ".20.5", this._printerDevice);  // Imp Mono 4 (Copia Fiscal)
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexCopyFiscal + ".20.27", this._printerDevice); // Imp Color 28 (Copia Fiscal)
            }
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.9", this._printerDevice);   // Imp Mono 10 (Imprimir)
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.31", this._printerDevice); // Imp Color 32 (Imprimir)

            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // Copy totals come from row 1, not from the discovered copy row.
            counter = new Counter(CounterType.TotalCopies);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.44", this._printerDevice);  // Copia Mono
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexUnicBriefFiscalNumber + ".20.43", this._printerDevice); // Copia Color

            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // Brief's 'Fax' and 'Scan Jobs' Counter
            if (lexFax.Length > 0 || lexFaxExternal.Length > 0 || lexCopyNonFiscal.Length > 0)
            {
                // The scanning total adds id 14 from the fax, internet fax and slot 4 rows, ids
                // 16, 17 and 19 from the fax row, and ids 14 and 15 from the fixed row 104.
                counter = new Counter(CounterType.Scanning);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFax + ".20.14", this._printerDevice);           // 6 Impressao Feita
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFaxExternal + ".20.14", this._printerDevice);   // 7 Impressao Feita
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexCopyNonFiscal + ".20.14", this._printerDevice); // 8 Impressao Feita
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFax + ".20.16", this._printerDevice);           // 6 Scan Feita
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFax + ".20.17", this._printerDevice);           // 6 Fax Feito
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFax + ".20.19", this._printerDevice);           // 6  Fax Perforado
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.15", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);
            }
            if (lexFaxExternal.Length > 0)
            {
                // Fax prints use only id 17 of the internet-fax row.
                counter = new Counter(CounterType.FaxPrints);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFaxExternal + ".20.17", this._printerDevice);   // 7 Fax Feito
                Statistic.AddCounter(this._printerDevice, counter);
            }
            if (lexFax.Length > 0 || lexFaxExternal.Length > 0)
            {
                // Fax jobs add id 13 from both fax rows and from the fixed rows 138, 139 and 104.
                counter = new Counter(CounterType.FaxJobs);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFax + ".20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexFaxExternal + ".20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", this._printerDevice);

                Statistic.AddCounter(this._printerDevice, counter);
            }

            // Scan and email counters are recorded only when a row mentioning "scann" was found,
            // because slot 3 is blanked when it holds "0".
            if (lexScanner.Length > 0)
            {
                counter = new Counter(CounterType.ScanUnits);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexScanner + ".20.11", this._printerDevice);  // Scaner Feito
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexScanner + ".20.12", this._printerDevice); // Scaner Copia
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexScanner + ".20.21", this._printerDevice); // Scaner Impressao
                Statistic.AddCounter(this._printerDevice, counter);

                counter = new Counter(CounterType.EmailUnits);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + lexScanner + ".20.66", this._printerDevice); // Scaner eMail
                Statistic.AddCounter(this._printerDevice, counter);
            }

            // The last three counters always come from fixed ids 80, 81 and 82 of row 1.
            counter = new Counter(CounterType.ProductionPrints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.PersonalPrints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.ReportsPrints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.82", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);
        }

        /// <summary>
        /// Walks a description table with get-next, collecting row index to text. It then
        /// classifies each text into five slots that hold row indices as strings. Slot 0 is copy, 1
        /// is fax, 2 is internet fax and 3 is scanner, and any slot with no match keeps "0".
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string lexhrDesc = hrDesc;
            string lexhrDescValue = string.Empty;
            // Every slot starts as "0", and the caller reads that as not found or as row 0.
            string[] lexSubUnit = { "0", "0", "0", "0", "0" };
            int li = 0;

            // A row index appearing a second time makes Add throw, which ends the walk. This
            // happens when the walk reaches the next column with the same row numbers.
            Dictionary<int, string> lexDict = new Dictionary<int, string>();

            // The loop stops when the walk leaves the table prefix, when any SNMP or parse call
            // fails, or when a row index repeats.
            while (true)
            {
                try
                {
                    // The ref argument is replaced by the OID that answered, which moves the
                    // cursor forward.
                    SnmpHelper.GetNextResponse(ref hrDesc, this._printerDevice);
                    // The check uses the prefix up to the last dot of the start OID, so it matches
                    // the whole table entry, not only the starting column.
                    if (hrDesc.IndexOf(lexhrDesc.Substring(0, lexhrDesc.LastIndexOf("."))) == -1)
                    {
                        break;
                    }
                    // The index is the last OID segment. For example, "1.3.6.1.2.1.25.3.2.1.3.5"
                    // gives 5.
                    li = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }

                try
                {
                    // For row 0 no value is fetched, and the text left from the previous row is
                    // stored under key 0.
                    if (li != 0)
                    {
                        lexhrDescValue = SnmpHelper.GetResponse("." + hrDesc, this._printerDevice).ToString();
                    }
                }
                catch
                {
                    // Setting the cursor to null keeps this row out of the dictionary.
                    hrDesc = null;
                }
                try
                {
                    if (hrDesc != null)
                    {
                        lexDict.Add(li, lexhrDescValue);
                    }
                }
                catch
                {
                    break;
                }
            }

            // Each entry goes to the first slot whose test matches. When several entries fit the
            // same slot, the one enumerated last overwrites the earlier ones.
            foreach (var item in lexDict)
            {
                // "copy" is tested first, so text naming both copy and fax counts as the copy row.
                if (item.Value.ToLower().IndexOf("copy") > -1)
                {
                    lexSubUnit[0] = item.Key.ToString();
                    continue;
                }
                if (item.Value.ToLower().IndexOf("scann") > -1)
                {
                    lexSubUnit[3] = item.Key.ToString();
                    continue;
                }
                // The two fax tests differ only in whether "internet" appears. For example,
                // "Internet Fax" goes to slot 2 and "Fax" goes to slot 1.
                if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                {
                    lexSubUnit[1] = item.Key.ToString();
                    continue;
                }
                if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1)
                {
                    lexSubUnit[2] = item.Key.ToString();
                    continue;
                }
                // Fax
                if (item.Value.ToLower().IndexOf("fax") > -1)
                {
                    // A row reaching here would be stored in slot 4, which LoadCountersList reads
                    // as the non-fiscal copy row.
                    lexSubUnit[4] = item.Key.ToString();
                    continue;
                }
            }

            return lexSubUnit;
        }
        #endregion
    }
}
