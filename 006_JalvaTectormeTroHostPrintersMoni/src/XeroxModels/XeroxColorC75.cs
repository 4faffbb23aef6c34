/*
 * Reads a printer's supply table over SNMP, turns each row into a Supply with level, capacity,
 * part number and status, and adjusts one counter loaded by the base class. LoadSuppliesList works
 * in two passes. The first walks the description column with GetNext, reads the matching type,
 * colorant, level, unit and capacity entries for each row index, and hands each Supply to
 * Statistic.AddSupply. The second goes back over the device's SuppliesList, splits part or serial
 * numbers out of each description, fills capacities from a fixed part-number table and computes
 * the remaining status. GetColorantValue normalises colorant names for the first pass, and
 * LoadCountersList clears the mono and colour split of the sheet-deposited counter after the base
 * loading.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Statistics for one printer model family. It overrides supply and counter loading, and every
    /// read goes through the inherited _printerDevice.
    /// </summary>
    internal class XeroxColorC75 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SnmpHelper read and every Statistic call in this class
        /// targets; the other methods rely on it being set here.
        /// </summary>
        public XeroxColorC75(PrinterDevice device)
        {
            this._printerDevice = device;
        }

        /// <summary>
        /// Builds the device's supply list. The first loop ends at the first OID outside the
        /// description column, at the first exception or at an empty description, and supplies
        /// added before that stay. The second loop rewrites each stored supply in place, so it
        /// depends on the first loop having filled SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // GetNextResponse replaces this value through its ref parameter with the OID it
            // actually returned, so the walk moves one row per iteration. The other prefixes end
            // with a dot so the row index can be appended.
            string oid = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string maxCapacityOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string levelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string supplyTypeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string unitOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string colorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string colorantIndexOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            while (true)
            {
                Supply lexSupply = new Supply();
                try
                {
                    // GetNextResponse returns the entry after oid and rewrites oid to that entry's
                    // OID; ToString turns the response into the description text.
                    lexSupply.Description = ((SnmpHelper.GetNextResponse(ref oid, this._printerDevice)).ToString());
                    // Once the returned OID falls outside the description column, the walk has
                    // passed the last supply, so the loop ends before anything is added.
                    if (!oid.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;
                    if (lexSupply.Description != null)
                    {
                        lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the last component of the returned OID: for an OID
                        // ending in ...6.1.3 it is 3. The same index is appended to the type,
                        // colorant-index, level, unit and capacity prefixes. A non-numeric suffix
                        // makes Convert throw, and the outer catch then ends the walk.
                        int auxRef = Convert.ToInt32(oid.Substring(oid.LastIndexOf(".") + 1));
                        lexSupply.ClientControlID = auxRef.ToString();
                        // The integer read is cast straight to SupplyType, with no check that it
                        // matches a defined member.
                        lexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(supplyTypeOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOID + auxRef.ToString(), this._printerDevice);
                        // The colorant name is looked up by ColorantIndex in a separate table, not
                        // by the row index, and is then normalised by GetColorantValue.
                        lexSupply.ColorantValue = this.GetColorantValue((SnmpHelper.GetResponse(colorantValueOID + lexSupply.ColorantIndex.ToString(), this._printerDevice)).ToString());
                        lexSupply.Level = SnmpHelper.GetResponseInt32(levelOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.Unit = SnmpHelper.GetResponseInt32(unitOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOID + auxRef.ToString(), this._printerDevice);
                        // These adjustments run in order. A negative level is replaced first, then
                        // a level over 100 is either marked -3 or turned into a percentage, and
                        // only then is MaxCapacity overwritten with -2 for unit 19 or Adf
                        // supplies.
                        try
                        {
                            // Any negative level except -3 is replaced by one value read from a
                            // fixed OID outside the row table, the same OID for every row, and
                            // StatusRemain takes the same value.
                            if ((lexSupply.Level < 0) && (lexSupply.Level != -3))
                            {
                                lexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", this._printerDevice);
                                lexSupply.StatusRemain = lexSupply.Level;
                            }
                            // A level above 100 with no positive capacity cannot be scaled, so
                            // Level and StatusRemain both become -3. This also keeps the next test
                            // false, since -3 is not above 100.
                            if ((lexSupply.Level > 100) && (lexSupply.MaxCapacity <= 0))
                            {
                                lexSupply.Level = -3;
                                lexSupply.StatusRemain = -3;
                            }

                            // Scales a raw level to a percentage of capacity, rounded by
                            // Convert.ToInt32: Level 1500 with MaxCapacity 3000 gives StatusRemain
                            // 50. Level itself stays raw, and capacities from 1 to 100 skip this
                            // step.
                            if ((lexSupply.Level > 100) && (lexSupply.MaxCapacity > 100))
                            {
                                lexSupply.StatusRemain = Convert.ToInt32(((double)lexSupply.Level / (double)lexSupply.MaxCapacity) * 100);
                            }
                            // For unit 19 the capacity becomes -2. The status step in the second
                            // pass also skips unit 19 supplies, whatever capacity the table sets.
                            if (lexSupply.Unit == 19)
                            {
                                lexSupply.MaxCapacity = -2;
                            }

                            // Adf supplies get the same -2 capacity. The part-number table in the
                            // second pass can still replace it if the part number matches.
                            if (lexSupply.Type == SupplyType.Adf)
                            {
                                lexSupply.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // An exception in the adjustments above, such as from the fallback
                            // level read, keeps the supply in the list with Level -999 instead of
                            // ending the walk.
                            lexSupply.Level = -999;
                        }
                    }
                }
                catch { break; }
                // Any exception in the reads has already ended the walk at the catch. An empty
                // description also ends it, and that row is not added.
                if (lexSupply.Description.Length == 0) break;
                // The second pass below reads the supplies back from the device's SuppliesList
                // rather than from this loop.
                Statistic.AddSupply(this._printerDevice, lexSupply);
            }

            // Second pass. Description markers are tested in a fixed order and only the first
            // match is parsed. Every supply then goes through the part-number cleanup, the
            // capacity table and the status step, except those that leave early through continue
            // in a 110 v branch. Properties change on the stored objects; the list itself is not
            // modified.
            foreach (Supply lexSupply in this._printerDevice.SuppliesList)
            {
                try
                {
                    // P/N descriptions: with no "(" the part number is the last word. For "Black
                    // Toner, P/N 106R01219", initChar is the last space, the part number is
                    // "106R01219" and the description becomes "Black Toner (106R01219)". The
                    // description is cut at its first comma, so one without a comma throws into
                    // the catch.
                    if (lexSupply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int initChar = lexSupply.Description.LastIndexOf(" ");
                        int charlength = lexSupply.Description.Length;
                        if (lexSupply.Description.IndexOf("(") == -1)
                        {
                            charlength = lexSupply.Description.Length - initChar;
                            string valBrute = lexSupply.Description.Substring(initChar, charlength).Trim();
                            lexSupply.PartNumber = valBrute;
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                        }
                        else
                        {
                            //110v
                            if (lexSupply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // When "110 v" is present, the part number is the text from 14
                                // characters before the last space up to the last "(". Continue
                                // then skips the comma cleanup, the capacity table and the status
                                // step for this supply.
                                initChar = initChar - 14;
                                charlength = lexSupply.Description.LastIndexOf("(");
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength - initChar).Trim();
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                continue;
                            }
                            else //(bk
                            {
                                // For other "(" descriptions, charlength becomes the distance from
                                // the last space to the first "("; the block below uses it only if
                                // PartNumber is still empty.
                                charlength = lexSupply.Description.IndexOf("(") - initChar;
                            }
                        }


                        // Only the "(" path without "110 v" arrives here without having set
                        // PartNumber in this pass. If the last space lies after the first "(",
                        // charlength is negative, Substring throws and the catch clears the part
                        // number.
                        if (lexSupply.PartNumber.Length == 0)
                        {
                            string valBrute = lexSupply.Description.Substring(initChar, charlength).Trim();
                            lexSupply.PartNumber = valBrute;
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                            // These part numbers keep the short description. Other descriptions
                            // containing "genuine xerox" are cut to the text after that phrase.
                            // The phrase is found without regard to case.
                            if ((lexSupply.Description.ToLower().IndexOf("108r00723") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00724") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00725") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00727") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00676") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("109r00754") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("genuine xerox") > -1)
                                )
                            {
                                // The start is the phrase's index plus its 13 characters plus one
                                // separating character; the rest of the description is kept and
                                // trimmed.
                                initChar = lexSupply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                charlength = lexSupply.Description.Length - initChar;
                                lexSupply.Description = lexSupply.Description.Substring(initChar, charlength).Trim();
                            }
                        }
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // This test runs before the "s/n" tests and matches "sn" anywhere in the
                        // lower-cased text. The serial number is everything after those two
                        // letters, and the description is everything before them, with semicolons
                        // turned into spaces.
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("sn");
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar + 2);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                        lexSupply.Description = lexSupply.Description.Replace(";", " ");
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // Reached only when neither "p/n" nor "sn" matched. The serial number
                        // starts nine characters after the marker, one past the end of the
                        // eight-character "s/n:crum", and the description keeps only the text
                        // before the marker.
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("s/n:crum");
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar + 9);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("s/n");
                        // Because the substring starts at the marker, the serial number here
                        // includes "s/n" itself, unlike the two branches above.
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                    }
                    else if (lexSupply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Uses the same last-space and "(" parsing as the P/N branch, but the "("
                        // case without "110 v" sets PartNumber directly, as no empty-part-number
                        // block follows.
                        int initChar = lexSupply.Description.LastIndexOf(" ");
                        int charlength = lexSupply.Description.Length;
                        if (lexSupply.Description.IndexOf("(") == -1)
                        {
                            charlength = lexSupply.Description.Length - initChar;
                            string valBrute = lexSupply.Description.Substring(initChar, charlength).Trim();
                            lexSupply.PartNumber = valBrute;
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                        }
                        else
                        {
                            //110v
                            if (lexSupply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // Same 14-characters-back rule as the P/N branch. Continue skips
                                // the cleanup, the capacity table and the status step for this
                                // supply.
                                initChar = initChar - 14;
                                charlength = lexSupply.Description.LastIndexOf("(");
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength - initChar).Trim();
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                continue;
                            }
                            else //(bk
                            {
                                // The part number runs from the last space up to the first "(".
                                charlength = lexSupply.Description.IndexOf("(") - initChar;
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength).Trim();
                            }
                        }

                    }
                    else if ((lexSupply.Description.ToLower().IndexOf("reorder number") > -1) && (lexSupply.Description.ToLower().IndexOf("reorder numbers") == -1))
                    {
                        // The test above excludes "reorder numbers" because that text also
                        // contains "reorder number". The part number is the last word, and the
                        // rebuilt description has no space before "(", unlike the P/N branches.
                        lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "))).Trim();
                        lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (lexSupply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // With "(standard capacity)", the part number is the text between the
                            // last space and the last comma, with commas removed. If the last
                            // comma comes before the last space, the length is negative, Substring
                            // throws and the catch clears the part number.
                            lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "), (lexSupply.Description.LastIndexOf(",") - lexSupply.Description.LastIndexOf(" ")))).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise everything after the last comma is taken as the part
                            // number.
                            lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(",") + 1).Trim());
                        }
                        lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                    }
                }
                catch
                {
                    // Any parsing exception leaves an empty part number; description changes made
                    // before the throw stay.
                    lexSupply.PartNumber = "";
                }

                // Commas and semicolons are stripped before the lookup, so "106R01219," still
                // matches the table.
                lexSupply.PartNumber = lexSupply.PartNumber.Replace(",", "").Replace(";", "");

                // Capacity comes from the part number when there is one; the model-based fallback
                // below applies only when none was found.
                if (lexSupply.PartNumber.Length > 0)
                {
                    // On the exact model "workcentre 6400x" (compared in lower case), Deveoper
                    // supplies keep the device-reported capacity; all other supplies use the
                    // table.
                    if (!((this._printerDevice.Model.ToLower() == "workcentre 6400x") && (lexSupply.Type == SupplyType.Deveoper)))
                    {
                        // The lower-cased part number selects a fixed capacity, so "106R01219"
                        // becomes "106r01219" and sets MaxCapacity to 12000. Unknown part numbers
                        // fall to default and keep the capacity read from the device.
                        switch (lexSupply.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                lexSupply.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                lexSupply.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                lexSupply.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                lexSupply.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                lexSupply.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                lexSupply.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                lexSupply.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                lexSupply.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                lexSupply.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                lexSupply.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                lexSupply.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                lexSupply.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                lexSupply.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                lexSupply.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                lexSupply.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                lexSupply.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                lexSupply.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":
                                lexSupply.MaxCapacity = 600000;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // The model test is a substring match on the lower-cased model. Toner is
                    // tested before drum, so a description containing both gets 12000.
                    if (lexSupply.Description.ToLower().Contains("toner"))
                    {
                        lexSupply.MaxCapacity = 12000;
                    }
                    else if (lexSupply.Description.ToLower().Contains("drum"))
                    {
                        lexSupply.MaxCapacity = 22000;
                    }
                }

                // CalcStatusSupply runs only with a positive capacity and a unit other than 19. A
                // level above 100 in unit 7 with zero capacity is marked -3. Anything else keeps a
                // positive StatusRemain from the first pass, or otherwise copies Level into it.
                if ((lexSupply.Unit != 19) && (lexSupply.MaxCapacity > 0))
                {
                    lexSupply.CalcStatusSupply();
                }
                else if ((lexSupply.MaxCapacity == 0) && (lexSupply.Level > 100) && (lexSupply.Unit == 7))
                {
                    lexSupply.StatusRemain = -3;
                    lexSupply.Level = -3;
                }
                else if (lexSupply.StatusRemain <= 0)
                {
                    lexSupply.StatusRemain = lexSupply.Level;
                }

            }
        }




        /// <summary>
        /// Maps a colorant name to an English colour name by case-insensitive substring tests, also
        /// accepting some Spanish and Portuguese words for black, cyan and yellow. The first
        /// matching test wins, so a value containing both "black" and "cyan" gives "Black"; with no
        /// match it returns "NoApply".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 ||
                lexColorValue.ToLower().Contains("negro") ||
                lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 ||
                    lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 ||
                   lexColorValue.ToLower().Contains("amarillo") ||
                   lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            else if (lexColorValue.ToLower().IndexOf("white") > -1) { return "White"; }
            else if (lexColorValue.ToLower().IndexOf("red") > -1) { return "Red"; }
            else if (lexColorValue.ToLower().IndexOf("green") > -1) { return "Green"; }
            else if (lexColorValue.ToLower().IndexOf("blue") > -1) { return "Blue"; }

            return "NoApply";
        }

        /// <summary>
        /// Runs the base counter loading first, then zeroes Mono and Color of the first
        /// SheetDeposited counter in the device's list and leaves its Total. The break stops after
        /// that first match, so any later counter of that type is unchanged.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.SheetDeposited)
                {
                    item.Mono = 0;
                    item.Color = 0;
                    break;
                }
            }
        }
    }
}
