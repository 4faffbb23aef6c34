/*
 * Reads the supply table and counters of a printer model family over SNMP, using the same two-pass
 * supply pattern as the C75 class with a few differences. LoadCountersList runs after the base
 * class has loaded its counters. It adds a mono/colour counter from a fixed OID, drops the first
 * ScanSheets counter and clears the split of the sheet-deposited counter. LoadSuppliesList walks
 * the description column and adds one Supply per row through Statistic.AddSupply. It then revisits
 * the device's SuppliesList to extract part and serial numbers, look up capacities and compute
 * status; most supplies end with MaxCapacity set to -2. GetColorantValue normalises the colorant
 * name read in the first pass.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Statistics for another model family; unlike the C75 class it also changes the set of
    /// counters.
    /// </summary>
    public class XeroxColorEXC60C70 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SnmpHelper read and every Statistic call in this class
        /// uses.
        /// </summary>
        public XeroxColorEXC60C70(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// Order matters: base.LoadCountersList must fill the list first, otherwise there is no
        /// ScanSheets counter to remove and no SheetDeposited counter to clear.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The added MonoColor counter only gets a Total, read from a fixed OID; its Mono and
            // Color stay at whatever the Counter constructor sets.
            Counter lexCounter = new Counter(CounterType.MonoColor);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);

            // Removes only the first ScanSheets counter. The break right after Remove stops the
            // loop before it continues with indexes that the removal has shifted.
            for (int i = 0; i < _printerDevice.CountersList.Count; i++)
            {
                if (_printerDevice.CountersList[i].Type == CounterType.ScanSheets)
                {
                    _printerDevice.CountersList.Remove(_printerDevice.CountersList[i]);
                    break;
                }
            }

            // Zeroes Mono and Color of the first SheetDeposited counter and keeps its Total.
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

        /// <summary>
        /// Two passes as in the C75 class. The walk stops at the first OID outside the description
        /// column, at any exception in the reads, or at an empty description. At the end of the
        /// second pass, MaxCapacity is set to -2 for every supply except those that leave through
        /// continue in the ", pn" 110 v branch. CalcStatusSupply therefore sees the table capacity,
        /// but the stored value ends as -2.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // GetNextResponse advances this through its ref parameter, one row per iteration; the
            // other prefixes end with a dot so the row index can be appended.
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
                    lexSupply.Description = ((SnmpHelper.GetNextResponse(ref oid, this._printerDevice)).ToString());
                    // An OID outside the description column means the walk has passed the last
                    // row.
                    if (!oid.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;
                    if (lexSupply.Description != null)
                    {
                        lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the last OID component, for example 2 for an OID ending
                        // ...6.1.2. It addresses the type, colorant-index, level, unit and
                        // capacity entries of the same row.
                        int auxRef = Convert.ToInt32(oid.Substring(oid.LastIndexOf(".") + 1));
                        lexSupply.ClientControlID = auxRef.ToString();
                        lexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(supplyTypeOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOID + auxRef.ToString(), this._printerDevice);
                        // The colorant name comes from another table, addressed by ColorantIndex,
                        // and then passes through GetColorantValue.
                        lexSupply.ColorantValue = this.GetColorantValue((SnmpHelper.GetResponse(colorantValueOID + lexSupply.ColorantIndex.ToString(), this._printerDevice)).ToString());
                        lexSupply.Level = SnmpHelper.GetResponseInt32(levelOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.Unit = SnmpHelper.GetResponseInt32(unitOID + auxRef.ToString(), this._printerDevice);
                        lexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOID + auxRef.ToString(), this._printerDevice);
                        try
                        {
                            // A negative level other than -3 is replaced by one value from a fixed
                            // OID that is the same for every row, and StatusRemain copies it.
                            if ((lexSupply.Level < 0) && (lexSupply.Level != -3))
                            {
                                lexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", this._printerDevice);
                                lexSupply.StatusRemain = lexSupply.Level;
                            }
                            // A level above 100 with no capacity cannot be scaled, so both fields
                            // become -3, which also keeps the next test false.
                            if ((lexSupply.Level > 100) && (lexSupply.MaxCapacity <= 0))
                            {
                                lexSupply.Level = -3;
                                lexSupply.StatusRemain = -3;
                            }

                            // Level 1500 with MaxCapacity 3000 gives StatusRemain 50. Here
                            // MaxCapacity is then set to -2, whereas the C75 class keeps the
                            // capacity.
                            if ((lexSupply.Level > 100) && (lexSupply.MaxCapacity > 100))
                            {
                                lexSupply.StatusRemain = Convert.ToInt32(((double)lexSupply.Level / (double)lexSupply.MaxCapacity) * 100);
                                lexSupply.MaxCapacity = -2;
                            }
                            // Unit 19 also gets -2; this class has no separate Adf test.
                            if (lexSupply.Unit == 19)
                            {
                                lexSupply.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // A failure in these adjustments keeps the supply, with Level -999,
                            // instead of ending the walk.
                            lexSupply.Level = -999;
                        }
                    }
                }
                catch { break; }
                // Any exception in the reads has already ended the walk through the catch. An
                // empty description ends it too, without adding that row.
                if (lexSupply.Description.Length == 0) break;
                // The second pass below works from the device's SuppliesList rather than from this
                // loop.
                Statistic.AddSupply(this._printerDevice, lexSupply);
            }

            // Each supply is parsed by the first description marker that matches, in this order:
            // "p/n", "sn", "s/n:crum", "s/n", ", pn", "reorder number", "reorder numbers".
            foreach (Supply lexSupply in _printerDevice.SuppliesList)
            {
                try
                {
                    if (lexSupply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // initChar is the last space, and with no "(" the part number is the text
                        // after it. For "Cyan Toner, P/N 106R01316" that gives "106R01316" and the
                        // description "Cyan Toner (106R01316)". The description is cut at its
                        // first comma; without a comma Substring throws and the catch clears the
                        // part number.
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
                                // For "110 v" descriptions, the part number is the text from 14
                                // characters before the last space up to the last "(".
                                initChar = initChar - 14;
                                charlength = lexSupply.Description.LastIndexOf("(");
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength - initChar).Trim();
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                // The part number is set here, so this supply goes on to the
                                // capacity step and the final -2 like the others.
                            }
                            else //(bk
                            {
                                // Distance from the last space to the first "("; the block below
                                // uses it only if the part number is still empty.
                                charlength = lexSupply.Description.IndexOf("(") - initChar;
                            }
                        }


                        // If the last space lies after the first "(", charlength is negative and
                        // Substring throws into the catch.
                        if (lexSupply.PartNumber.Length == 0)
                        {
                            string valBrute = lexSupply.Description.Substring(initChar, charlength).Trim();
                            lexSupply.PartNumber = valBrute;
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                            // Descriptions containing "genuine xerox", other than these part
                            // numbers, are cut to the text after that phrase. The lookup of the
                            // phrase ignores case.
                            if ((lexSupply.Description.ToLower().IndexOf("108r00723") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00724") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00725") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00727") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("108r00676") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("109r00754") == -1) &&
                                (lexSupply.Description.ToLower().IndexOf("genuine xerox") > -1)
                                )
                            {
                                // The start is the phrase index plus its 13 characters plus one;
                                // the description keeps the trimmed rest.
                                initChar = lexSupply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                charlength = lexSupply.Description.Length - initChar;
                                lexSupply.Description = lexSupply.Description.Substring(initChar, charlength).Trim();
                            }
                        }
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Matches "sn" anywhere in the lower-cased text before the "s/n" tests are
                        // tried. The serial number is what follows the two letters, and the
                        // description is what precedes them, with semicolons turned into spaces.
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("sn");
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar + 2);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                        lexSupply.Description = lexSupply.Description.Replace(";", " ");
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("s/n:crum");
                        // Skips the eight-character "s/n:crum" plus one more character.
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar + 9);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int auxInitChar = lexSupply.Description.ToLower().IndexOf("s/n");
                        // The serial number here starts at "s/n" and so includes the marker.
                        lexSupply.SerialNumber = lexSupply.Description.Substring(auxInitChar);
                        lexSupply.Description = lexSupply.Description.Substring(0, auxInitChar);
                    }
                    else if (lexSupply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Same parsing as the "p/n" branch, but the "(" case without "110 v"
                        // assigns the part number right away.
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
                                // Same 110 v rule as above, but continue here skips the cleanup,
                                // the capacity table, the status step and the final -2 for this
                                // supply.
                                initChar = initChar - 14;
                                charlength = lexSupply.Description.LastIndexOf("(");
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength - initChar).Trim();
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                continue;
                            }
                            else //(bk
                            {
                                charlength = lexSupply.Description.IndexOf("(") - initChar;
                                lexSupply.PartNumber = lexSupply.Description.Substring(initChar, charlength).Trim();
                            }
                        }

                    }
                    else if ((lexSupply.Description.ToLower().IndexOf("reorder number") > -1) && (lexSupply.Description.ToLower().IndexOf("reorder numbers") == -1))
                    {
                        // Excludes "reorder numbers", which also contains "reorder number". The
                        // part number is the last word, and the rebuilt description has no space
                        // before "(".
                        lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "))).Trim();
                        lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                    }
                    else if (lexSupply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (lexSupply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number is the text between the last space and the last
                            // comma. If the comma comes first, the negative length throws into the
                            // catch.
                            lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "), (lexSupply.Description.LastIndexOf(",") - lexSupply.Description.LastIndexOf(" ")))).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise the part number is everything after the last comma.
                            lexSupply.PartNumber = (lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(",") + 1).Trim());
                        }
                        lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                    }
                }
                catch
                {
                    // Any parsing failure gives an empty part number; description changes made
                    // before it stay.
                    lexSupply.PartNumber = "";
                }

                // Strips commas and semicolons so the lookup below compares the bare part number.
                lexSupply.PartNumber = lexSupply.PartNumber.Replace(",", "").Replace(";", "");

                if (lexSupply.PartNumber.Length > 0)
                {
                    // Deveoper supplies on the exact model "workcentre 6400x" keep the capacity
                    // read from the device.
                    if (!((_printerDevice.Model.ToLower() == "workcentre 6400x") && (lexSupply.Type == SupplyType.Deveoper)))
                    {
                        // Case-insensitive lookup: "108R00796" sets 10000. Unknown part numbers
                        // keep the device value.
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
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // Applies only when there is no part number and the model contains "workcentre
                    // 5020"; toner is checked before drum.
                    if (lexSupply.Description.ToLower().Contains("toner"))
                    {
                        lexSupply.MaxCapacity = 12000;
                    }
                    else if (lexSupply.Description.ToLower().Contains("drum"))
                    {
                        lexSupply.MaxCapacity = 22000;
                    }
                }



                // CalcStatusSupply runs with the capacity set above, before the final -2
                // overwrites it.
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
                    // Copies Level into StatusRemain when the first pass left no positive
                    // remaining value.
                    lexSupply.StatusRemain = lexSupply.Level;
                    lexSupply.MaxCapacity = -2;
                }
                // Every supply that reaches this line ends with MaxCapacity -2, whatever the
                // branches above set.
                lexSupply.MaxCapacity = -2;
            }
        }

        /// <summary>
        /// Uses case-insensitive substring matching, and the first hit wins. Spanish and Portuguese
        /// words are accepted for black, cyan and yellow, and anything unmatched gives "NoApply".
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
    }
}
