/*
 * Loads supplies by walking the standard Printer MIB supplies table for device 1, reading each
 * row's type, colorant, level, unit and capacity, and adding rows through Statistic.AddSupply. A
 * second pass over the device's whole supply list parses part and serial numbers out of the
 * description text. It then sets capacities from known part numbers, or from description keywords
 * on one model family, and settles StatusRemain. GetColorantValue maps colorant names in several
 * languages to fixed English names. LoadCountersList reuses the base counters and clears Total6's
 * mono/color split.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre7535 : XeroxStatistics
    {
        public XeroxWorkCentre7535(PrinterDevice device)
        {
            this._printerDevice = device;
        }

        #region Methods For WorkCentre 7535

        /// <summary>
        /// The walk ends when the next OID leaves description column 6 of device 1, when any read
        /// throws, or when a description comes back empty.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The walk start has no trailing dot, while the other column OIDs end in a dot so the
            // row index can be appended.
            string sppSupplyDescription = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string sppCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string sppLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string sppType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string sppUnits = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string sppTonerColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string sppTonerColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // GetNextResponse advances sppSupplyDescription by reference; the updated OID
                    // drives the stop check and the index below.
                    supply.Description = SnmpHelper.GetNextResponse(ref sppSupplyDescription, _printerDevice).ToString();

                    // fix to Xerox Printer PHASER 5550-DN where return's character "?" on description.
                    if (sppSupplyDescription.Contains("1.3.6.1.2.1.43.11.1.1.6.1") == false)
                    {
                        break;
                    }
                    if (supply.Description != null)
                    {
                        // Every "?" becomes "ç", including one that was a real question mark.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // Row index is the last OID segment; for example, "...43.11.1.1.6.1.3"
                        // gives 3, which then addresses the same row in every other column.
                        int index = Convert.ToInt32(sppSupplyDescription.Substring(sppSupplyDescription.LastIndexOf(".") + 1));
                        supply.ClientControlID = index.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(sppType + index.ToString(), _printerDevice);
                        // The colorant index points into the Printer MIB colorant table, whose
                        // text GetColorantValue turns into a color name.
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(sppTonerColorantIndex + index.ToString(),_printerDevice);
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(sppTonerColorant + supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(sppLevel + index.ToString(),_printerDevice);
                        supply.Unit = SnmpHelper.GetResponseInt32(sppUnits + index.ToString(), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(sppCapacity + index.ToString(), _printerDevice);

                        // In the Printer MIB, unit 19 is percent and a capacity of -2 means
                        // unknown, so a percent level is not scaled against a capacity.
                        if (supply.Unit == 19)
                        {
                            supply.MaxCapacity = -2;
                        }


                        // tratamento do nivel
                        try
                        {
                            // A negative level other than -3 (the Printer MIB "some remaining") is
                            // replaced by a read from a fixed vendor OID.
                            if (supply.Level < 0 && supply.Level != -3)
                            {
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supply.StatusRemain = supply.Level;
                            }
                            // A level above 100 with no usable capacity is reported as -3. For
                            // example, Level 500 with capacity 0 becomes -3.
                            if (supply.Level > 100 && supply.MaxCapacity <= 0)
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }
                            // For example, Level 1500 and capacity 6000 give StatusRemain 25.
                            // Setting capacity to -2 stops the second pass from calling
                            // CalcStatusSupply unless a part-number match sets a capacity again.
                            if (supply.Level > 100 && (supply.MaxCapacity > 100))
                            {
                                supply.StatusRemain = Convert.ToInt32(((double)supply.Level / (double)supply.MaxCapacity) * 100);
                                supply.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // Any failure while settling the level marks it -999; the supply is
                            // still added.
                            supply.Level = -999;
                        }

                    }
                }
                catch
                {
                    // Any read failure ends the whole walk and this supply is not added.
                    break;
                }
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
            }
            // Works on every supply in the device list. A parsing exception clears the part number
            // and processing continues below.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    //extrai o part number da descricao do suprimento.
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // Part number is the text after the last space. For example, "Black Toner,
                        // P/N X1" gives PartNumber "X1" and Description "Black Toner (X1)".
                        int startIndexOf = supply.Description.LastIndexOf(" ");
                        int length = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            length = supply.Description.Length - startIndexOf;
                            string val = supply.Description.Substring(startIndexOf, length).Trim();
                            supply.PartNumber = val;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            // With "110 v" the part number starts 14 characters before the last
                            // space and ends at the last "(". The continue skips normalization,
                            // the capacity table and the status rules for this supply.
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                startIndexOf = startIndexOf - 14;
                                length = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(startIndexOf, length - startIndexOf).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            length = supply.Description.IndexOf("(") - startIndexOf;
                        }
                        // Reached on the "(" path: the part number runs from the last space up to
                        // the first "(".
                        if (supply.PartNumber.Length == 0)
                        {
                            string val = supply.Description.Substring(startIndexOf, length).Trim();
                            supply.PartNumber = val;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                            // The "genuine xerox" match is case-insensitive, so it rewrites
                            // descriptions with this wording in any letter case.
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00724") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00727") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00676") == -1 &&
                                supply.Description.ToLower().IndexOf("109r00754") == -1 &&
                                supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // Keeps the text after the phrase and one more character. For
                                // example, "Genuine Xerox Toner (X1)" gives 14 as the start and
                                // leaves "Toner (X1)".
                                startIndexOf = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                length = supply.Description.Length - startIndexOf;
                                supply.Description = supply.Description.Substring(startIndexOf, length).Trim();
                            }
                        }
                    }/// Extrai o serial number da descricao do suprimento
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Matches "sn" anywhere, case-insensitively. For example, "Drum;SN12345"
                        // gives SerialNumber "12345" and Description "Drum ".
                        int startIndexOf = supply.Description.ToLower().IndexOf("sn");
                        supply.SerialNumber = supply.Description.Substring(startIndexOf + 2);
                        supply.Description = supply.Description.Substring(0, startIndexOf);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // "s/n:crum" is 8 characters, so +9 also drops the character after it.
                        int startIndexOf = supply.Description.ToLower().IndexOf("s/n:crum");
                        supply.SerialNumber = supply.Description.Substring(startIndexOf + 9);
                        supply.Description = supply.Description.Substring(0, startIndexOf);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int startIndexOf = supply.Description.ToLower().IndexOf("s/n");
                        // Here the serial number keeps the "s/n" text itself.
                        supply.SerialNumber = supply.Description.Substring(startIndexOf);
                        supply.Description = supply.Description.Substring(0, startIndexOf);
                    }
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Same parsing as the "p/n" branch, except that on the "(" path only the
                        // part number is set and the description is left as is.
                        int startIndexOf = supply.Description.LastIndexOf(" ");
                        int length = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            length = supply.Description.Length - startIndexOf;
                            string val = supply.Description.Substring(startIndexOf, length).Trim();
                            supply.PartNumber = val;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                startIndexOf = startIndexOf - 14;
                                length = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(startIndexOf, length - startIndexOf).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            length = supply.Description.IndexOf("(") - startIndexOf;
                            supply.PartNumber = supply.Description.Substring(startIndexOf, length).Trim();
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // For example, "Black Toner, Reorder Number X1" gives PartNumber "X1" and
                        // Description "Black Toner(X1)", with no space before the bracket.
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // Standard-capacity entries take the text between the last space and the
                        // last comma; other entries take everything after the last comma.
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // para o PARTNUMBER 200 gramas
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch
                {
                    // A cleared part number sends this supply to the keyword fallback instead of
                    // the capacity table.
                    supply.PartNumber = "";
                }
                // Commas and semicolons are removed before the table lookup, so "X1," matches the
                // same case as "X1".
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");
                if (supply.PartNumber.Length > 0)
                {
                    // Toner cartridges on a model named exactly "workcentre 6400x" keep the
                    // capacity read over SNMP.
                    if (!(_printerDevice.Model.ToLower() == "workcentre 6400x" && supply.Type == SupplyType.TonerCartridge))
                    {
                        // Case-insensitive lookup; a part number not listed keeps its current
                        // MaxCapacity.
                        switch (supply.PartNumber.ToLower())
                        {
                            //For Cyan, Yellow, Magenta and Black Cartridges
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                supply.MaxCapacity = 3000;
                                break;

                            //For Crum R1, only for Xerox WorkCentre 7545 and 7556
                            case "108r00672":
                                supply.MaxCapacity = 6000;
                                break;
                            // Roller Kit for Xerox WorkCentre 6400X
                            case "108r00688":
                                supply.MaxCapacity = 1000;
                                break;

                            //Waste Cartridge R1 and R2 for Xerox WorkCentre 6400X
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                supply.MaxCapacity = 3400;
                                break;

                            //Imaging Unit for Xerox WorkCentre 6400X
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                supply.MaxCapacity = 10000;
                                break;

                            //Imaging Unit for Xerox WorkCentre 6400X
                            case "113r00712":
                                supply.MaxCapacity = 19000;
                                break;

                            //Transfer Unit for Xerox WorkCentre 6400X and WorkCentre 5020
                            case "108r00717":
                            case "108r00718":
                                supply.MaxCapacity = 200000;
                                break;

                            //Fuser Unit for Xerox WorkCentre 6400X and WorkCentre 5020
                            case "006r01275":
                                supply.MaxCapacity = 20000;
                                break;

                            //Maintenance Kit Unit for Xerox WorkCentre 6400X and WorkCentre 5020
                            case "106r01294":
                                supply.MaxCapacity = 35000;
                                break;

                            //Magenta, Photoconductor, Cyan, Yellow Cartridge for Xerox WorkCentre 6400X and WorkCentre 5020
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                supply.MaxCapacity = 14000;
                                break;

                            //Cleaning Brush for PhaserColor 6360N, Phaser 6500N, WorkCentre 6400X and WorkCentre 5020
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                supply.MaxCapacity = 30000;
                                break;

                            //Toner Cartridge for PhaserColor 6360N
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                supply.MaxCapacity = 12000;
                                break;

                            //Crum Black for PhaserColor 6360N
                            case "106r01221":
                                supply.MaxCapacity = 18000;
                                break;

                            //Crum Red and Crum Blue Cartridge for PhaserColor 6360N
                            case "115r00055":
                            case "115r00056":
                                supply.MaxCapacity = 100000;
                                break;

                            //Tranfer Belt for PhaserColor 6360
                            case "115r00059":
                                supply.MaxCapacity = 150000;
                                break;

                            //Toner Cartridge for Phaser 6360N
                            case "106r01368":
                                supply.MaxCapacity = 22000;
                                break;

                            //Fuser, Sculpture Unit
                            case "108r00815":
                            case "108r00816":
                                supply.MaxCapacity = 120000;
                                break;
                            //COLORQUBE BLACK //
                            case "604k62200":
                            case "604k62210":
                                supply.MaxCapacity = 600000;
                                break;
                        }
                    }
                }
                else if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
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
                // Status rules, in order: a positive capacity on a non-percent unit uses
                // CalcStatusSupply; an impressions unit (7) with capacity 0 and level above 100
                // becomes -3; otherwise a StatusRemain of zero or less takes the raw level.
                if (supply.Unit != 19 && supply.MaxCapacity > 0)
                {
                    supply.CalcStatusSupply();
                }
                else if (supply.MaxCapacity == 0 && supply.Level > 100 && supply.Unit == 7)
                {
                    supply.StatusRemain = -3;
                    supply.Level = -3;
                }
                else if (supply.StatusRemain <= 0)
                {
                    supply.StatusRemain = supply.Level;
                }
            }
        }
        /// <summary>
        /// Case-insensitive substring match in a fixed order where the first hit wins, so a text
        /// with both "black" and "blue" gives "Black"; no match gives "NoApply".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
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
            return "NoApply";
        }

        /// <summary>
        /// Keeps the base counters and zeroes Mono and Color of the first Total6 counter only,
        /// leaving its Total as loaded.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total6)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    return;
                }
            }
        }
        #endregion
    }
}
