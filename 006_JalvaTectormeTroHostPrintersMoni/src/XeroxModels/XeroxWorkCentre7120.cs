/*
 * Reads one printer's supply and counter figures over SNMP into the PrinterDevice held in
 * _printerDevice, which the constructor sets and both load methods use. LoadSuppliesList works in
 * two passes. First it walks the supply description column with get-next requests, reads type,
 * colorant, level, unit and capacity at each row's index, adjusts the level and hands each supply
 * to Statistic.AddSupply. Then it goes over the device's SuppliesList, splits part or serial
 * numbers out of each description, applies fixed capacities by part number and sets the remaining
 * status. LoadCountersList runs the base load first, then alters the device counter it produced.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Model-specific override of the base statistics class; it has no access modifier, so it is
    /// internal and only code in the same assembly can create it.
    /// </summary>
    class XeroxWorkCentre7120 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SnmpHelper call below is sent for and whose lists the
        /// Statistic calls fill.
        /// </summary>
        public XeroxWorkCentre7120(JalvaTec.tormeTro.Host.Business.PrinterDevice device)
        {
            _printerDevice = device;
        }

        /// <summary>
        /// The first loop only gathers raw values per SNMP row; all text parsing and capacity
        /// lookup waits for the second loop, so a supply added in the first loop can still have its
        /// Description, PartNumber and MaxCapacity rewritten afterwards.
        /// </summary>
        public override void LoadSuppliesList()
        {
            //descrição, capacidade maxima, nivel atual, unidades, tipo, colorant value
            string sOIDPrefixDesc = ".1.3.6.1.2.1.43.11.1.1.6.1";
            // Unlike the description prefix, these column prefixes end with a dot, because the row
            // index is appended to them to read single cells.
            string sOIDPrefixLevelMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string sOIDPrefixLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string sOIDPrefixMarkerSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string sOIDPrefixMarkerSupplyUnits = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            // The colorant name is not read by supply index: its row comes from the ColorantIndex
            // value read for the supply, so supplies with equal colorant indexes share one
            // colorant entry.
            string sOIDPrefixMarkerColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string sOIDPrefixColorantValues = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // Repeats until the walk leaves the description column, an SNMP call in the outer try
            // throws, or a returned description is empty; there is no other count or limit.
            do
            {
                Supply sup = new Supply();
                try
                {
                    // sOIDPrefixDesc is passed by ref, and the check below relies on it now
                    // holding the OID the response came from, which also makes the next get-next
                    // continue after this row.
                    sup.Description = SnmpHelper.GetNextResponse(ref sOIDPrefixDesc, _printerDevice).ToString();

                    // The test uses Contains on the returned OID, so once the walk moves on to
                    // another column the loop ends before that row is stored.
                    if (!sOIDPrefixDesc.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;
                    if (sup.Description != null)
                    {
                        // Swaps three characters in the raw text for ç and ã before any parsing;
                        // every literal question mark in the description is replaced as well.
                        sup.Description = sup.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // Takes the row index from the last dotted part of the returned OID; for
                        // example a returned OID ending in .6.1.3 gives 3. A non-numeric tail
                        // makes Convert.ToInt32 throw, which the outer catch turns into the end of
                        // the loop.
                        int ulMarkerSupplyIndex = Convert.ToInt32(sOIDPrefixDesc.Substring(sOIDPrefixDesc.LastIndexOf(".") + 1));
                        sup.ClientControlID = ulMarkerSupplyIndex.ToString();
                        // The raw integer is cast to SupplyType as it is; the toner test further
                        // down and the capacity table guard in the second loop depend on this
                        // value.
                        sup.Type = (SupplyType)SnmpHelper.GetResponseInt32(sOIDPrefixMarkerSupplyType + ulMarkerSupplyIndex.ToString(), _printerDevice);

                        // ColorantIndex comes from the column under sOIDPrefixColorantValues at
                        // the supply's index and is then used as the row number in the colorant
                        // table.
                        sup.ColorantIndex = SnmpHelper.GetResponseInt32(sOIDPrefixColorantValues + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        // GetColorantValue turns the returned colorant text into one of its fixed
                        // names, falling back to NoApply.
                        sup.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(sOIDPrefixMarkerColorant + sup.ColorantIndex.ToString(), _printerDevice).ToString());
                        // Level, Unit and MaxCapacity are all read at the same row index; the
                        // adjustments that follow depend on all three being set.
                        sup.Level = SnmpHelper.GetResponseInt32(sOIDPrefixLevel + ulMarkerSupplyIndex.ToString(), _printerDevice);

                        sup.Unit = SnmpHelper.GetResponseInt32(sOIDPrefixMarkerSupplyUnits + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        sup.MaxCapacity = SnmpHelper.GetResponseInt32(sOIDPrefixLevelMaxCapacity + ulMarkerSupplyIndex.ToString(), _printerDevice);

                        // Errors in the level adjustments are caught here rather than by the outer
                        // catch, so the supply is still stored, with Level set to -999.
                        try
                        {
                            // A negative Level other than -3 is replaced by a value read from one
                            // fixed OID that does not depend on the row, and StatusRemain is set
                            // to the same number.
                            if ((sup.Level < 0) && (sup.Level != -3))
                            {
                                sup.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                sup.StatusRemain = sup.Level;
                            }
                            // A Level above 100 with no positive capacity cannot become a share,
                            // so both Level and StatusRemain are set to -3. Because this runs
                            // first, such a row never reaches the percentage step below.
                            if ((sup.Level > 100) && (sup.MaxCapacity <= 0))
                            {
                                sup.Level = -3;
                                sup.StatusRemain = -3;
                            }
                            // Turns a raw level into a percentage of capacity, rounded by
                            // Convert.ToInt32; for example Level 4500 with MaxCapacity 9000 gives
                            // StatusRemain 50. Levels of 100 or less leave StatusRemain unchanged
                            // here.
                            if ((sup.Level > 100) && (sup.MaxCapacity > 100))
                                sup.StatusRemain = Convert.ToInt32((((double)sup.Level / (double)sup.MaxCapacity) * 100));
                            // For unit code 19 the capacity is set to -2; the unit check at the
                            // end of the second loop also keeps such rows away from
                            // CalcStatusSupply even if a part number gives them a capacity again.
                            if (sup.Unit == 19)
                            {
                                sup.MaxCapacity = -2;
                            }
                            // Toner capacity from SNMP is dropped here; if the description yields
                            // a listed part number, the table in the second loop sets a new
                            // capacity.
                            if (sup.Type == SupplyType.Toner)
                            {
                                sup.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // Only Level is overwritten; whatever StatusRemain or MaxCapacity had
                            // been set before the exception stays.
                            sup.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any failure outside the inner try ends the whole walk, and the supply being
                    // built is not added.
                    break;
                }
                // An empty description is treated as the end of the supply list.
                if (sup.Description.Length == 0)
                    break;
                // Each supply is stored at once, before any description parsing, so the second
                // loop sees it with its raw text.
                Statistic.AddSupply(_printerDevice, sup);
            } while (true);

            //Após adicionar todos supplies na lista de supplies
            //enumerar todos supplies da lista para tratar descrição, serial number e part number
            foreach (Supply aSup in _printerDevice.SuppliesList)
            {
                // Any exception while cutting up the description is caught below and leaves the
                // part number empty; edits already made to Description are kept.
                try
                {
                    // The branches are tried in a fixed order and only the first match applies, so
                    // a description containing "p/n" is never checked for a serial number. Text
                    // searches are case-insensitive through ToLower.
                    if (aSup.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // iPos is the last space, taken as the start of the part number; iTam is
                        // the length taken from there and is recalculated per case.
                        int iPos = aSup.Description.LastIndexOf(" ");
                        int iTam = aSup.Description.Length;
                        if (aSup.Description.IndexOf("(") == -1)
                        {
                            // With no parenthesis the part number is everything after the last
                            // space. Example: "Black Toner, P/N 106R01294" gives PartNumber
                            // "106R01294".
                            iTam = aSup.Description.Length - iPos;
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            // The description is cut at the first comma and the part number
                            // appended, so the example becomes "Black Toner (106R01294)". With no
                            // comma, Substring(0, -1) throws and the catch clears the part number
                            // just set.
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                        }
                        else
                        {
                            // With a parenthesis and the text "110 v", the part number is taken
                            // from 14 characters before the last space up to the last "(".
                            if (aSup.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                iPos = iPos - 14;
                                iTam = aSup.Description.LastIndexOf("(");
                                aSup.PartNumber = aSup.Description.Substring(iPos, iTam - iPos).Trim();
                                aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                                // continue skips the rest of this iteration, so this supply gets
                                // no comma cleanup, no capacity from the table and no status
                                // calculation.
                                continue;
                            }
                            else
                                iTam = aSup.Description.IndexOf("(") - iPos;
                        }

                        // When the no-parenthesis path above has already set a non-empty part
                        // number this block is skipped; otherwise the part number runs from the
                        // last space to the first "(", and a "(" lying before the last space gives
                        // a negative length that makes Substring throw.
                        if (aSup.PartNumber.Length == 0)
                        {
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                            // Except for the listed part numbers, the "genuine xerox" prefix is
                            // removed from the display name. The check and IndexOf below both
                            // ignore case.
                            if (aSup.Description.ToLower().IndexOf("108r00723") == -1)
                                if (aSup.Description.ToLower().IndexOf("108r00724") == -1)
                                    if (aSup.Description.ToLower().IndexOf("108r00725") == -1)
                                        if (aSup.Description.ToLower().IndexOf("108r00727") == -1)
                                            if (aSup.Description.ToLower().IndexOf("108r00676") == -1)
                                                if (aSup.Description.ToLower().IndexOf("109r00754") == -1)
                                                    if (aSup.Description.ToLower().IndexOf("genuine xerox") > -1)
                                                    {
                                                        // Starts one character past the end of the prefix,
                                                        // for the space after it, and keeps the trimmed
                                                        // rest, so the prefix is dropped from the display
                                                        // name.
                                                        iPos = aSup.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                                        iTam = aSup.Description.Length - iPos;
                                                        aSup.Description = aSup.Description.Substring(iPos, iTam).Trim();
                                                    }
                        }
                    }
                    else if (aSup.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The two letters "sn" match anywhere in the text, not only as a separate
                        // word. The serial number is everything after them, the description
                        // everything before, with semicolons turned into spaces.
                        int iPos = aSup.Description.ToLower().IndexOf("sn");
                        aSup.SerialNumber = aSup.Description.Substring(iPos + 2);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                        aSup.Description = aSup.Description.Replace(";", " ");
                    }
                    else if (aSup.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // The serial number starts 9 characters after the marker's start, one past
                        // the 8-character marker itself; the marker is cut from the description.
                        int iPos = aSup.Description.ToLower().IndexOf("s/n:crum");
                        aSup.SerialNumber = aSup.Description.Substring(iPos + 9);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                    }
                    else if (aSup.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int iPos = aSup.Description.ToLower().IndexOf("s/n");
                        // Here the serial number keeps the "s/n" marker, because it is cut from
                        // the marker's own start.
                        aSup.SerialNumber = aSup.Description.Substring(iPos);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                    }
                    else if (aSup.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Same positions as the "p/n" case.
                        int iPos = aSup.Description.LastIndexOf(" ");
                        int iTam = aSup.Description.Length;
                        // Same cut as the p/n branch when there is no parenthesis; with a
                        // parenthesis and no "110 v", the part number is set directly and the
                        // description is left unchanged.
                        if (aSup.Description.IndexOf("(") == -1)
                        {
                            iTam = aSup.Description.Length - iPos;
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                        }
                        else
                        {
                            if (aSup.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                iPos = iPos - 14;
                                iTam = aSup.Description.LastIndexOf("(");
                                aSup.PartNumber = aSup.Description.Substring(iPos, iTam - iPos).Trim();
                                aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                                // As in the p/n branch, continue skips the cleanup, capacity table
                                // and status steps for this supply.
                                continue;
                            }
                            else
                                aSup.PartNumber = aSup.Description.Substring(iPos, aSup.Description.IndexOf("(") - iPos).Trim();
                        }
                    }
                    else if ((aSup.Description.ToLower().IndexOf("reorder number") > -1) && (aSup.Description.ToLower().IndexOf("reorder numbers") == -1))
                    {
                        // Matches the singular phrase only; the part number is the last word, e.g.
                        // "Drum Cartridge, Reorder Number 106R01368" gives "106R01368" and the
                        // description "Drum Cartridge(106R01368)", with no space before the
                        // parenthesis.
                        aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(" ")).Trim();
                        aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + "(" + aSup.PartNumber + ")";
                    }
                    else if (aSup.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // For "(standard capacity)", the part number is the token between the last
                        // space and the last comma. Otherwise it is the trimmed text after the last
                        // comma.
                        if (aSup.Description.ToLower().IndexOf("(standard capacity)") > -1)
                            aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(" "), aSup.Description.LastIndexOf(",") - aSup.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        else
                            aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(",") + 1).Trim();
                        // Like the singular case, the description keeps only the text before the
                        // first comma, followed by the part number in parentheses with no space.
                        aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + "(" + aSup.PartNumber + ")";
                    }
                }
                catch
                {
                    // Clears only the part number, so the capacity table below is skipped for this
                    // supply.
                    aSup.PartNumber = "";
                }

                // PartNumber carregado - apenas remover os caracteres de virgula e ponto e vírgula
                aSup.PartNumber = aSup.PartNumber.Replace(",", "").Replace(";", "");

                // Only a non-empty part number reaches the capacity table; numbers that match no
                // case label fall through the switch and keep the earlier MaxCapacity.
                if (aSup.PartNumber.Length > 0)
                {
                    // For the one model compared here, toner supplies skip the table and keep the
                    // capacity left by the first loop; that model's other supply types and all
                    // other models use it.
                    if ((_printerDevice.Model.ToLower() != "workcentre 6400x") ||
                        (aSup.Type != SupplyType.Toner))
                    {
                        // The part number is lower-cased so upper-case numbers from the device
                        // match the lower-case case labels.
                        switch (aSup.PartNumber.ToLower())
                        {
                            #region Toner
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                aSup.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                aSup.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                aSup.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                aSup.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                aSup.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                aSup.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                aSup.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                aSup.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                aSup.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                aSup.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                aSup.MaxCapacity = 30000;
                                break;
                            #endregion

                            #region Drum
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                aSup.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                aSup.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                aSup.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                aSup.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                aSup.MaxCapacity = 22000;
                                break;
                            #endregion

                            #region Fuser
                            case "108r00815":
                            case "108r00816":
                                aSup.MaxCapacity = 120000;
                                break;
                            #endregion

                            #region Developer Unit
                            case "604k62200":
                            case "604k62210":
                                aSup.MaxCapacity = 600000;
                                break;
                            #endregion
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // Without a part number, a model whose name contains the string above gets a
                    // capacity from a word in the description: "toner" gives 12000, otherwise
                    // "drum" gives 22000, and any other supply keeps its value.
                    if (aSup.Description.ToLower().Contains("toner"))
                        aSup.MaxCapacity = 12000;
                    else if (aSup.Description.ToLower().Contains("drum"))
                        aSup.MaxCapacity = 22000;
                }

                // Unit 19 rows never use CalcStatusSupply, even with a table capacity. A zero
                // capacity with Level above 100 and unit 7 sets both fields to -3; any remaining
                // row with StatusRemain of 0 or less takes Level, e.g. Level 40 gives StatusRemain
                // 40.
                if ((aSup.Unit != 19) && (aSup.MaxCapacity > 0))
                    aSup.CalcStatusSupply();
                else if ((aSup.MaxCapacity == 0) && (aSup.Level > 100) && (aSup.Unit == 7))
                {
                    aSup.StatusRemain = -3;
                    aSup.Level = -3;
                }
                else if (aSup.StatusRemain <= 0)
                    aSup.StatusRemain = aSup.Level;
            }
        }

        /// <summary>
        /// Matches the colorant text by case-insensitive substring in a fixed order and returns the
        /// first hit, so text containing both "black" and "blue" gives Black. Spanish and
        /// Portuguese words are accepted for black, cyan and yellow.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            //colantValue = Black/Cyan/Magenta/Yellow/White/Red/Green/Blue/NoApply
            if ((lexColorValue.ToLower().IndexOf("black") > -1) || (lexColorValue.ToLower().Contains("negro")) || (lexColorValue.ToLower().Contains("preto")))
                return "Black";
            else if ((lexColorValue.ToLower().IndexOf("cyan") > -1) || (lexColorValue.ToLower().Contains("ciano")))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if ((lexColorValue.ToLower().IndexOf("yellow") > -1) || (lexColorValue.ToLower().Contains("amarillo")) || (lexColorValue.ToLower().Contains("amarelo")))
                return "Yellow";
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            else
                return "NoApply";
        }

        /// <summary>
        /// Lets the base class load the basic counters first, since the loop below changes one of
        /// the counters it adds.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();//aqui ele carrega contadores basicos

            foreach (Counter c in _printerDevice.CountersList)
            {
                // Only the first counter of type Device is changed; break stops the search there.
                if (c.Type == CounterType.Device)
                {
                    // Mono and Color are zeroed while Total keeps the value the base load gave it.
                    c.Mono = 0;
                    c.Color = 0;
                    break;
                }
            }
        }
    }
}
