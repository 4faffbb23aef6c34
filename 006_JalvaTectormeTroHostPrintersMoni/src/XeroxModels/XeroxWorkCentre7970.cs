/*
 * Gathers capability flags, firmware text, counters and supplies for one device model by querying
 * it over SNMP through SnmpHelper, and writes every result onto the _printerDevice given to the
 * constructor. The capability getters set fixed true flags. Counters come from the base class and
 * are then retyped. Supplies are read by walking the supply description column one row at a time.
 * Supply loading then makes two more passes over _printerDevice.SuppliesList: the first parses
 * descriptions into part and serial numbers, looks up capacities and computes status; the second
 * fixes colorants, types and part numbers. Each pass relies on fields left by the pass before it.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre7970 : XeroxStatistics
    {
        /// <summary>
        /// Every override reads or writes _printerDevice, so the device passed here must be
        /// non-null before any Get or Load method runs, or the first member access throws.
        /// </summary>
        public XeroxWorkCentre7970(PrinterDevice device)
        {
            _printerDevice = device;
        }

        /// <summary>
        /// These five getters ignore the device's answers and report the model as colour, copier,
        /// duplex, fax and scan capable.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Reads twelve consecutive entries of one SNMP table column, indexes 2 through 13. Each
        /// ';' in an entry becomes ':' and the entries are joined with '¬', giving eleven
        /// separators. After this, no ';' appears anywhere in the returned text.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2", _printerDevice).ToString().Replace(";",":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.3", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.4", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.5", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.6", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.7", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.8", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.9", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.10", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.11", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.12", _printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.13", _printerDevice).ToString().Replace(";", ":");
        }

        /// <summary>
        /// The base class fills CountersList first; this loop then only changes the Type of
        /// existing counters and adds or removes none.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                // Each new type differs from every type tested later, so no counter is remapped
                // twice. For example, a CopiedPages counter ends as ScannedImages and is not
                // turned into CopiedImages by the next check.
                if (counter.Type == CounterType.SheetsLarge)
                    counter.Type = CounterType.LargeFormat;
                if (counter.Type == CounterType.CopiedPages)
                    counter.Type = CounterType.ScannedImages;
                if (counter.Type == CounterType.ScannedPages)
                    counter.Type = CounterType.CopiedImages;
            }
        }

        public override void LoadSuppliesList()
        {
            // objectNumber has no trailing dot because it is the walk cursor that GetNextResponse
            // rewrites. The other bases end with '.' so that a row id can be appended to them.
            var objectNumber = ".1.3.6.1.2.1.43.11.1.1.6.1";
            var maxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var level = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var type = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var unit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            var colorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            // The loop ends when the returned OID leaves the description column, when any call in
            // the outer try throws, or when a description is empty.
            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    // GetNextResponse updates objectNumber through ref to the OID it answered.
                    // That value is both the cursor for the next pass and the source of the row id
                    // below.
                    supply.Description = SnmpHelper.GetNextResponse(ref objectNumber, _printerDevice).ToString();
                    // This check comes before the supply is used, so a value from the next column
                    // is never added as a supply.
                    if (!objectNumber.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;
                    if (supply.Description != null)
                    {
                        // These replacements run before all parsing in the later passes, so every
                        // substring search there sees the replaced characters.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row id is the last OID segment; for example, an OID ending '.6.1.4'
                        // gives 4. That id is appended to each column base so all reads hit the
                        // same row.
                        var id = Convert.ToInt32(objectNumber.Substring(objectNumber.LastIndexOf(".") + 1));
                        supply.ClientControlID = id.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(type + id, _printerDevice);
                        // ColorantIndex comes from its own column and is used as the row in the
                        // colorant table. The colorant lookup therefore follows that index, not
                        // the supply's row id.
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + id, _printerDevice);
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(colorantValue + supply.ColorantIndex, _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(level + id, _printerDevice);
                        supply.Unit = SnmpHelper.GetResponseInt32(unit + id, _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacity + id, _printerDevice);

                        // With Unit 19, capacity is set to -2. In the second pass, such supplies
                        // skip CalcStatusSupply and only have Level copied into StatusRemain, even
                        // if a part number later sets a capacity.
                        if (supply.Unit == 19)
                            supply.MaxCapacity = -2;

                        try
                        {
                            // A negative Level other than -3 is replaced by one fixed device
                            // entry, which also becomes StatusRemain. Every supply with such a
                            // level reads that same entry.
                            if (supply.Level < 0 && supply.Level != -3)
                            {
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supply.StatusRemain = supply.Level;
                            }
                            // For a Level above 100, a MaxCapacity at or below zero gives -3 for
                            // both values. A MaxCapacity above 100 turns StatusRemain into a
                            // percentage; for example, Level 4500 and MaxCapacity 9000 give 50. A
                            // MaxCapacity from 1 to 100 matches neither branch.
                            if (supply.Level > 100 && supply.MaxCapacity <= 0)
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }
                            if(supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32(((double)supply.Level / (double)supply.MaxCapacity) * 100);
                                
                            }
                        }
                        catch
                        {
                            // Only Level is reset here; StatusRemain keeps any value set before
                            // the failure, and the supply is still added.
                            supply.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any failure in the description read or the row reads ends the whole walk.
                    // The failing supply is not added and later rows are not read.
                    break;
                }

                // An empty description also stops the walk, and that supply is not added.
                if (supply.Description.Length == 0) break;
                Statistic.AddSupply(_printerDevice, supply);
            }

            // Second pass: the first marker found picks the parsing branch, tested in the order
            // 'p/n', 'sn', 's/n:crum', 's/n', ', pn', 'reorder number', 'reorder numbers'. After
            // that come capacity lookup and status calculation.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // The part number starts at the last space. Without '(', it runs to the
                        // end; for example, 'Toner, P/N 006R01275' gives '006R01275' and the
                        // description 'Toner (006R01275)'. Without a ',', the Substring call
                        // throws and the catch clears the part number already set.
                        var startIndexPN = supply.Description.LastIndexOf(" ");
                        var lenghtPN = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            lenghtPN = supply.Description.Length - startIndexPN;
                            string partNumber = supply.Description.Substring(startIndexPN, lenghtPN).Trim();
                            supply.PartNumber = partNumber;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            // With '110 v', the part number spans from 14 characters before the
                            // last space up to the last '('. continue then skips comma stripping,
                            // the capacity lookup and the status calculation for this supply.
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                startIndexPN -= 14;
                                lenghtPN = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(startIndexPN, lenghtPN - startIndexPN).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }

                            // With '(' present, the part number ends at the first '('. It is only
                            // extracted in the block below, when PartNumber is still empty.
                            lenghtPN = supply.Description.IndexOf("(") - startIndexPN;
                        }

                        if (supply.PartNumber.Length == 0)
                        {
                            string partNumber = supply.Description.Substring(startIndexPN, lenghtPN).Trim();
                            supply.PartNumber = partNumber;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            // If the description contains the marker phrase and none of the six
                            // listed part numbers, it is cut to the text starting one character
                            // after that phrase.
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00724") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00727") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00676") == -1 &&
                                supply.Description.ToLower().IndexOf("109r00754") == -1 &&
                                supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                startIndexPN = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                lenghtPN = supply.Description.Length - startIndexPN;
                                supply.Description = supply.Description.Substring(startIndexPN, lenghtPN).Trim();
                            }
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // 'sn' is matched anywhere in the lowercased text. Everything after its
                        // first two letters becomes SerialNumber, and the text before it, with ';'
                        // changed to spaces, becomes Description.
                        var startIndexSN = supply.Description.ToLower().IndexOf("sn");
                        supply.SerialNumber = supply.Description.Substring(startIndexSN + 2);
                        supply.Description = supply.Description.Substring(0, startIndexSN);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        var startIndexSN = supply.Description.ToLower().IndexOf("s/n:crum");
                        // SerialNumber starts nine characters past the start of the marker, and
                        // Description keeps only the text before the marker.
                        supply.SerialNumber = supply.Description.Substring(startIndexSN + 9);
                        supply.Description = supply.Description.Substring(0, startIndexSN);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        var startIndexSN = supply.Description.ToLower().IndexOf("s/n");
                        // The substring starts at the marker, so SerialNumber keeps the 's/n' text
                        // itself.
                        supply.SerialNumber = supply.Description.Substring(startIndexSN);
                        supply.Description = supply.Description.Substring(0, startIndexSN);
                    }
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // This branch mirrors the 'p/n' one. In the '(' case, though, the part
                        // number is taken immediately and the description is left unchanged.
                        var startIndexPN = supply.Description.LastIndexOf(" ");
                        var lenghtPN = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            lenghtPN = supply.Description.Length - startIndexPN;
                            string partNumber = supply.Description.Substring(startIndexPN, lenghtPN).Trim();
                            supply.PartNumber = partNumber;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                startIndexPN -= 14;
                                lenghtPN = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(startIndexPN, lenghtPN - startIndexPN).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }

                            lenghtPN = supply.Description.IndexOf("(") - startIndexPN;
                            supply.PartNumber = supply.Description.Substring(startIndexPN, lenghtPN).Trim();
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word becomes the part number. The description becomes the text
                        // before the first comma followed by '(' part number ')', with no space
                        // before the bracket.
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With '(standard capacity)', the part number is the text between the last
                        // space and the last comma. Otherwise it is everything after the last
                        // comma.
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim();
                            supply.PartNumber = supply.PartNumber.Replace(",", "");
                        }
                        else
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch
                {
                    // A throw clears only PartNumber; any Description or SerialNumber change made
                    // before the throw stays.
                    supply.PartNumber = "";
                }

                // Commas and semicolons are stripped so the switch below compares bare part
                // numbers.
                supply.PartNumber = supply.PartNumber.Replace(",", "");
                supply.PartNumber = supply.PartNumber.Replace(";", "");

                if (supply.PartNumber.Length > 0)
                {
                    // The fixed capacities are skipped only for Ink supplies on one specific model
                    // string. For every other supply, a listed part number overrides the capacity
                    // read from the device, and an unlisted one keeps it.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" ||
                        supply.Type != SupplyType.Ink)
                    {
                        // The switch compares the lowercased part number, so every case label must
                        // be lowercase to match.
                        switch (supply.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":  supply.MaxCapacity = 3000;
                                break;
                            case "108r00672":  supply.MaxCapacity = 6000;
                                break;
                            case "108r00688":  supply.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":  supply.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":  supply.MaxCapacity = 10000;
                                break;
                            case "113r00712":  supply.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":  supply.MaxCapacity = 200000;
                                break;
                            case "006r01275":  supply.MaxCapacity = 20000;
                                break;
                            case "106r01294":  supply.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":  supply.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":  supply.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":  supply.MaxCapacity = 12000;
                                break;
                            case "106r01221":  supply.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":  supply.MaxCapacity = 100000;
                                break;
                            case "115r00059":  supply.MaxCapacity = 150000;
                                break;
                            case "106r01368":  supply.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":  supply.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":  supply.MaxCapacity = 600000;
                                break;
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    if (supply.Description.ToLower().Contains("toner"))
                    {
                        supply.MaxCapacity = 12000;
                    }
                    else if (supply.Description.ToLower().Contains("drum"))
                    {
                        supply.MaxCapacity = 22000;
                    }
                }

                // Only a positive capacity leads to CalcStatusSupply. Otherwise, a StatusRemain at
                // or below zero is replaced by Level.
                if (supply.Unit != 19)
                {
                    if (supply.MaxCapacity > 0)
                    {
                        supply.CalcStatusSupply();
                    }
                    else
                    {
                        // Zero capacity, a Level above 100 and Unit 7 set both values to -3. The
                        // copy below then leaves StatusRemain at -3.
                        if (supply.MaxCapacity == 0 && supply.Level > 100 && supply.Unit == 7)
                        {
                            supply.StatusRemain = -3;
                            supply.Level = -3;
                        }
                        if (supply.StatusRemain <= 0)
                            supply.StatusRemain = supply.Level;
                    }
                }
                else if (supply.StatusRemain <= 0)
                    supply.StatusRemain = supply.Level;
            }


            // Third pass: the Other retyping below runs before the part-number re-reads at the end
            // of the loop. A supply retyped here therefore gets its part number re-read in the
            // same iteration.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Ink)
                {
                    // These are independent ifs, so a description naming several colours keeps the
                    // last match, for example yellow over black.
                    if (supply.Description.ToLower().Contains("black toner")) supply.ColorantValue = "Black";
                    if (supply.Description.ToLower().Contains("cyan toner")) supply.ColorantValue = "Cyan";
                    if (supply.Description.ToLower().Contains("magenta toner")) supply.ColorantValue = "Magenta";
                    if (supply.Description.ToLower().Contains("yellow toner")) supply.ColorantValue = "Yellow";
                }
                if (supply.Type == SupplyType.CartridgePrinthead)
                {
                    if (supply.Description.ToLower().Contains("(r1)")) supply.ColorantValue = "Black";
                    if (supply.Description.ToLower().Contains("(r2)")) supply.ColorantValue = "Cyan";
                    if (supply.Description.ToLower().Contains("(r3)")) supply.ColorantValue = "Magenta";
                    if (supply.Description.ToLower().Contains("(r4)")) supply.ColorantValue = "Yellow";
                }
                if (supply.Type == SupplyType.Other)
                {
                    if (supply.Description.ToLower().Contains("transfer belt cleaner"))
                        supply.Type = SupplyType.BeltCleanerAssembly;

                }
                if (supply.Type == SupplyType.Other)
                {
                    if (supply.Description.ToLower().Contains("second bias transfer roll"))
                        supply.Type = SupplyType.ImagingUnit;
                }

                // Both fields are cleared when either one contains 'unknown'.
                if (supply.PartNumber.ToLower().Contains("unknown") || supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.PartNumber = String.Empty;
                    supply.SerialNumber = String.Empty;
                }

                try
                {
                    // This overrides any earlier part number with everything after the first 'pn'
                    // in the description.
                    if (supply.Description.ToLower().Contains("toner, pn"))
                    {
                        supply.PartNumber = supply.Description.Substring(supply.Description.ToLower().IndexOf("pn") + 2).Trim();
                    }
                }
                catch
                {
                    supply.PartNumber = String.Empty;
                }

                if (supply.Description.ToLower().Contains("waste") && supply.Type == SupplyType.InkWaste)
                {
                    // The raw text comes from supply row 10 whatever this supply's own row id is,
                    // and GetPartNumberOnSupply then trims it. Rows 11 and 12 below work the same
                    // way.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                if (supply.Description.ToLower().Contains("transfer") && supply.Type == SupplyType.BeltCleanerAssembly)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.11", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                if (supply.Description.ToLower().Contains("second") && supply.Type == SupplyType.ImagingUnit)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }
            }

        }


        /// <summary>
        /// Returns the text after the first "PN" up to the first ";" that follows it, or to the end
        /// when there is no ";" after "PN"; the match is case-sensitive.
        /// </summary>
        private string GetPartNumberOnSupply(Supply supply)
        {
            // If 'PN' is absent, IndexOf gives -1, so the substring starts at index 1 and only the
            // first character is dropped.
            string pn = supply.PartNumber.Substring(supply.PartNumber.IndexOf("PN") + 2).Trim();
            int end = pn.IndexOf(";");
            return end > -1 ? pn.Remove(end) : pn;
        }

    }
}
