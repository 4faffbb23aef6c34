/*
 * Reads a printer's supplies over SNMP from the Printer MIB marker-supplies table and builds a
 * Supply for each, with level, unit, type, colour, capacity and status; it then adjusts the
 * billing counter. LoadSuppliesList first walks the description column with get-next, reads the
 * other columns for each row it finds and hands each supply to Statistic.AddSupply. A second pass
 * over _printerDevice.SuppliesList pulls part or serial numbers out of the descriptions, sets
 * capacities from a fixed part-number table and derives status. A last pass sets every MaxCapacity
 * to -2. GetColorantValue names the colour, and LoadCountersList zeroes the billing figures.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre7556 : XeroxStatistics
    {
        public XeroxWorkCentre7556(PrinterDevice device)
        {
            base._printerDevice = device;
        }

        /// <summary>
        /// Works in three passes: an SNMP walk that reads and normalises the raw values, a parse of
        /// each description with a capacity lookup, and a final capacity reset. If reading one
        /// supply fails, the walk stops, but supplies already added are kept.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Starts at the description column itself, with no row index. GetNextResponse rewrites
            // this variable to each OID it returns, and that is what moves the walk forward.
            string cLexOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
            // Each prefix ends in a dot so a row index can be appended. In the Printer MIB
            // supplies table, column 8 is max capacity, 9 is level, 5 is type, 7 is unit and 3 is
            // colorant index. The prefix ending 43.12.1.1.4.1. is the colorant table's value
            // column, which is indexed by colorant index rather than by supply row.
            string cLexOIDBase = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string cLexOIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string cLexOIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string cLexOIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string cLexOIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string cLexOIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            int cLexIndex;
            Supply cLexSupply;
            do
            {
                try
                {
                cLexSupply = new Supply();
                // The ref argument is advanced to the OID the device returned, so the next
                // iteration asks for the entry after this one.
                cLexSupply.Description = SnmpHelper.GetNextResponse(ref cLexOID, _printerDevice).ToString();
                // The walk ends once get-next leaves the description column, for example when it
                // returns an OID from column 7 after the last description.
                if (!cLexOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    break;

                if (cLexSupply.Description != null)
                {
                    cLexSupply.Description = cLexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã"); // replace imcopatible to hp264
                    // The row index is the OID's last number: ".1.3.6.1.2.1.43.11.1.1.6.1.3" gives
                    // 3. That index is appended to every column prefix below and kept as
                    // ClientControlID.
                    cLexIndex = Convert.ToInt32(cLexOID.Substring(cLexOID.LastIndexOf(".") + 1));
                    cLexSupply.ClientControlID = cLexIndex.ToString();
                    cLexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(cLexOIDType + cLexIndex.ToString(), _printerDevice);
                    cLexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(cLexOIDColorantIndex + cLexIndex.ToString(), _printerDevice);
                    // Colour is read in two steps: this row's colorant index selects a colorant
                    // table entry, and GetColorantValue maps that entry's text to a fixed name.
                    cLexSupply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(cLexOIDColorantValue + cLexSupply.ColorantIndex, _printerDevice).ToString());
                    cLexSupply.Level = SnmpHelper.GetResponseInt32(cLexOIDLevel + cLexIndex.ToString(), _printerDevice);
                    cLexSupply.Unit = SnmpHelper.GetResponseInt32(cLexOIDUnit + cLexIndex.ToString(), _printerDevice);
                    cLexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(cLexOIDBase + cLexIndex.ToString(), _printerDevice);

                    // Normalises Level, StatusRemain and MaxCapacity. The checks run in order, and
                    // each one sees the changes made by those before it. Any exception here sets
                    // Level to -999, and the supply is still added.
                    try
                    {
                        // Negative levels other than -3 (the Printer MIB value for "some
                        // remaining") fall back to a scalar OID ending in .0. That OID has no row
                        // index, so every supply taking this path gets the same value.
                        if (cLexSupply.Level < 0 && cLexSupply.Level != -3)
                        {
                            cLexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                            cLexSupply.StatusRemain = cLexSupply.Level;
                        }

                        // A level above 100 with no usable capacity cannot be turned into a
                        // percentage, so both level and status become -3. This also stops the next
                        // check from firing.
                        if (cLexSupply.Level > 100 && cLexSupply.MaxCapacity <= 0)
                        {
                            cLexSupply.Level = -3;
                            cLexSupply.StatusRemain = -3;
                        }

                        // Here level and capacity are both counts, so status is their percentage:
                        // Level 1500 with MaxCapacity 3000 gives StatusRemain 50. MaxCapacity then
                        // becomes -2, which skips CalcStatusSupply later unless the part-number
                        // table sets a capacity.
                        if (cLexSupply.Level > 100 && cLexSupply.MaxCapacity > 100)
                        {
                            cLexSupply.StatusRemain = Convert.ToInt32(((double)cLexSupply.Level / (double)cLexSupply.MaxCapacity) * 100);
                            cLexSupply.MaxCapacity = -2;
                        }

                        // Unit 19 is percent in the Printer MIB, so Level already is the remaining
                        // share and no capacity is kept.
                        if (cLexSupply.Unit == 19)
                        {
                            cLexSupply.MaxCapacity = -2;
                        }
                    }
                    catch { cLexSupply.Level = -999; }
                }
                }
                catch
                {
                    // Any failure in the reads above, including a non-numeric row index, stops the
                    // walk; supplies already added stay in place.
                    break;
                }

                // An empty description also ends the walk, and that row is not added.
                if (cLexSupply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, cLexSupply);
            } while (true);

            // Each description is parsed by the first marker it contains, tested in this order:
            // "p/n", "sn", "s/n:crum", "s/n", ", pn", "reorder number", "reorder numbers".
            // Capacity and status are then set from whatever was found.
            foreach (Supply Supply in _printerDevice.SuppliesList)
            {
                try
                  {
                    // Example without a parenthesis: "Black Toner, P/N 106R01316" gives PartNumber
                    // "106R01316" (the text after the last space). Description becomes "Black
                    // Toner (106R01316)", which is the text before the first comma plus the
                    // number. With no comma, Substring throws and the catch clears PartNumber.
                    if (Supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int cLexStartIni = Supply.Description.LastIndexOf(" ");
                        int cLexLen = Supply.Description.Length;
                        if (Supply.Description.IndexOf("(") == -1)
                        {
                            cLexLen = Supply.Description.Length - cLexStartIni;
                            string cLexPN = Supply.Description.Substring(cLexStartIni, cLexLen).Trim();
                            Supply.PartNumber = cLexPN;
                        Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";
                    }
                        else
                        {
                            if (Supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // When "110 v" is present, the part number starts 14 characters
                                // before the last space and runs up to the last "(". A start below
                                // zero throws and is caught like any other parse error.
                                cLexStartIni = cLexStartIni - 14;
                                cLexLen = Supply.Description.LastIndexOf("(");
                                Supply.PartNumber = Supply.Description.Substring(cLexStartIni, cLexLen - cLexStartIni).Trim();
                                Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";
                                // This moves on to the next supply, so this one gets no capacity
                                // in this pass.
                                continue;
                            }


                            // Without "110 v", the part number runs from the last space up to the
                            // first "(". If the "(" comes before that space, the length is
                            // negative, Substring throws and the catch clears PartNumber.
                            cLexLen = Supply.Description.IndexOf("(") - cLexStartIni;

                        }

                        // Only reached when no part number was set above. The "genuine xerox"
                        // lookup ignores case.
                        if (Supply.PartNumber.Length == 0)
                        {
                            string cLexPN = Supply.Description.Substring(cLexStartIni, cLexLen).Trim();
                            Supply.PartNumber = cLexPN;
                            Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";
                            // Unless the description names one of the six listed part numbers, a
                            // "genuine xerox" phrase is cut away together with everything before
                            // it and the one character after it, and the rest is trimmed. The test
                            // runs on the rebuilt description, so the phrase only counts if it
                            // came before the first comma.
                            if (Supply.Description.ToLower().IndexOf("108r00723") == -1 && Supply.Description.ToLower().IndexOf("108r00724") == -1 && Supply.Description.ToLower().IndexOf("108r00725") == -1 && Supply.Description.ToLower().IndexOf("108r00727") == -1 && Supply.Description.ToLower().IndexOf("108r00676") == -1 && Supply.Description.ToLower().IndexOf("109r00754") == -1 && Supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                cLexStartIni = Supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                cLexLen = Supply.Description.Length - cLexStartIni;
                            Supply.Description = Supply.Description.Substring(cLexStartIni, cLexLen).Trim();
                        }
                    }
                    }
                    else
                    if (Supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // "sn" is tested before the "s/n" forms and matches anywhere in the text,
                        // even inside a word. The serial is everything after it, the description
                        // is everything before it, and semicolons in the description become
                        // spaces.
                        int cLexSnStart = Supply.Description.ToLower().IndexOf("sn");
                        Supply.SerialNumber = Supply.Description.Substring(cLexSnStart + 2);
                        Supply.Description = Supply.Description.Substring(0, cLexSnStart);
                        Supply.Description = Supply.Description.Replace(";", " ");

                    }
                    else
                    if (Supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int cLexSnStart = Supply.Description.ToLower().IndexOf("s/n:crum");
                        // Skips the eight-character marker plus one more character; the
                        // description keeps only the text before the marker.
                        Supply.SerialNumber = Supply.Description.Substring(cLexSnStart + 9);
                        Supply.Description = Supply.Description.Substring(0, cLexSnStart);

                    }
                    else
                    if (Supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int cLexSnStart = Supply.Description.ToLower().IndexOf("s/n");
                        // Here the serial keeps the "s/n" prefix itself, because the substring
                        // starts at the marker.
                        Supply.SerialNumber = Supply.Description.Substring(cLexSnStart);
                        Supply.Description = Supply.Description.Substring(0, cLexSnStart);


                    }
                    else
                    if (Supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Same parsing as the P/N branch, including the "110 V" case that moves on
                        // to the next supply.
                        int cLexStartIni = Supply.Description.LastIndexOf(" ");
                        int cLexLen = Supply.Description.Length;
                        if (Supply.Description.IndexOf("(") == -1)
                        {
                            cLexLen = Supply.Description.Length - cLexStartIni;
                            string cLexPN = Supply.Description.Substring(cLexStartIni, cLexLen).Trim();
                            Supply.PartNumber = cLexPN;
                        Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";
                    }
                        else
                        {
                            if (Supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                cLexStartIni = cLexStartIni - 14;
                                cLexLen = Supply.Description.LastIndexOf("(");
                                Supply.PartNumber = Supply.Description.Substring(cLexStartIni, cLexLen - cLexStartIni).Trim();
                                Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";
                                continue;
                            }


                            cLexLen = Supply.Description.IndexOf("(") - cLexStartIni;
                            Supply.PartNumber = Supply.Description.Substring(cLexStartIni, cLexLen).Trim();
                            Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + " (" + Supply.PartNumber + ")";

                        }
                    }
                    else
                    if (Supply.Description.ToLower().IndexOf("reorder number") > -1 && Supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {

                        // The part number is the last word: "Drum, Reorder Number 108R00675" gives
                        // "108R00675" and Description "Drum(108R00675)", with no space before the
                        // parenthesis.
                        Supply.PartNumber = Supply.Description.Substring(Supply.Description.LastIndexOf(" ")).Trim();
                        Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + "(" + Supply.PartNumber + ")";

                    }
                    else
                    if (Supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With "(standard capacity)", the part number is the word between the last
                        // space and the last comma. Otherwise it is the trimmed text after the last
                        // comma.
                        if (Supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            Supply.PartNumber = Supply.Description.Substring(Supply.Description.LastIndexOf(" "), Supply.Description.LastIndexOf(",") - Supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            Supply.PartNumber = Supply.Description.Substring(Supply.Description.LastIndexOf(",") + 1).Trim();
                        }
                        Supply.Description = Supply.Description.Substring(0, Supply.Description.IndexOf(",")) + "(" + Supply.PartNumber + ")";

                    }
                }
                catch
                {
                    // Any parse error leaves a blank part number, so this supply gets no table
                    // capacity. Description may already have been rewritten by then.
                    Supply.PartNumber = "";
                }
                // Strips commas and semicolons left over from the description so the number can
                // match the table keys.
                Supply.PartNumber = Supply.PartNumber.Replace(",", "").Replace(";", "").Trim();
                if (Supply.PartNumber.Length > 0)
                {
                    // Looks up the capacity by part number, ignoring case, except for toner on a
                    // device whose model is exactly "workcentre 6400x". The switch is the body of
                    // this if, and an unknown part number leaves MaxCapacity unchanged.
                    if (!(this._printerDevice.Model.ToLower() == "workcentre 6400x" && Supply.Type == SupplyType.Toner))
                    switch (Supply.PartNumber.ToLower())
                    {
                        case "108r00668":
                        case "108r00669":
                        case "108r00670":
                        case "108r00671": Supply.MaxCapacity = 3000; break;

                        case "108r00672": Supply.MaxCapacity = 6000; break;
                        case "108r00688": Supply.MaxCapacity = 1000; break;
                        case "108r00723":
                        case "108r00724":
                        case "108r00725":
                        case "108r00727": Supply.MaxCapacity = 3400; break;
                        case "113r00711":
                        case "108r00796":
                        case "108r00675": Supply.MaxCapacity = 10000; break;
                        case "113r00712": Supply.MaxCapacity = 19000; break;
                        case "108r00717":
                        case "108r00718": Supply.MaxCapacity = 200000; break;
                        case "006r01275": Supply.MaxCapacity = 20000; break;
                        case "106r01294": Supply.MaxCapacity = 35000; break;
                        case "108r00746":
                        case "108r00747":
                        case "108r00748":
                        case "108r00749":
                        case "106r01317":
                        case "106r01318":
                        case "106r01319": Supply.MaxCapacity = 14000; break;
                        case "113r00736":
                        case "108r00676":
                        case "108r00774":
                        case "108r00775":
                        case "108r00776":
                        case "108r00777": Supply.MaxCapacity = 30000; break;
                        case "106r01218":
                        case "106r01219":
                        case "106r01220":
                        case "106r01316": Supply.MaxCapacity = 12000; break;
                        case "106r01221": Supply.MaxCapacity = 18000; break;
                        case "115r00055":
                        case "115r00056": Supply.MaxCapacity = 100000; break;
                        case "115r00059": Supply.MaxCapacity = 150000; break;
                        case "106r01368": Supply.MaxCapacity = 22000; break;
                        case "108r00815":
                        case "108r00816":
                            Supply.MaxCapacity = 120000;
                            break;
                        case "604k62200":
                        case "604k62210":
                            Supply.MaxCapacity = 600000;
                            break;
                    }
                }
                else if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    if (Supply.Description.ToLower().Contains("toner"))
                        Supply.MaxCapacity = 12000;
                    else if (Supply.Description.ToLower().Contains("drum"))
                        Supply.MaxCapacity = 22000;
                }
                // CalcStatusSupply runs only for non-percent supplies with a positive capacity,
                // including any capacity just set from the table.
                if (Supply.Unit != 19 && Supply.MaxCapacity > 0)
                {
                    Supply.CalcStatusSupply();

                }
                else if (Supply.MaxCapacity == 0 && Supply.Level > 100 && Supply.Unit == 7)
                {
                    // With zero capacity, a level over 100 and unit 7 (impressions in the Printer
                    // MIB), no share can be computed, so status and level both become -3.
                    Supply.StatusRemain = -3;
                    Supply.Level = -3;
                }
                else if (Supply.StatusRemain <= 0)
                {
                    // Otherwise, a supply with no positive status takes its level as status; for
                    // example, a percent supply at Level 40 reports 40.
                    Supply.StatusRemain = Supply.Level;
                }
            }
            // Runs once every supply has its status, so each supply ends with MaxCapacity -2.
            foreach (Supply cLexOtherSupply in _printerDevice.SuppliesList)
            {
                cLexOtherSupply.MaxCapacity = -2;
            }
        }


        /// <summary>
        /// Maps a colorant name to one fixed English name by substring match, ignoring case. A few
        /// Spanish and Portuguese words are accepted too.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            // The first match wins, in the order written. So a name containing both "red" and
            // "blue" returns Red, and "Preto" returns Black.
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
            {
                return "White";
            }
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
            {
                return "Red";
            }
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
            {
                return "Green";
            }
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
            {
                return "Blue";
            }
            // A name that matches none of the checks gives "NoApply".
            return "NoApply";
        }

        /// <summary>
        /// Lets the base class fill CountersList, then zeroes Mono and Color on the first billing
        /// counter only. The break leaves any later billing counter and all other counters
        /// unchanged.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter Counter in _printerDevice.CountersList)
            {
                if (Counter.Type == CounterType.CounterBilling)
                {
                    Counter.Mono = 0;
                    Counter.Color = 0;
                    break;
                }

            }


        }
    }
}
