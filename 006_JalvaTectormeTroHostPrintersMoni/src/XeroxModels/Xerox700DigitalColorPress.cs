/*
 * Collects supply and counter data for a color press by SNMP. LoadSuppliesList walks one table row
 * by row with GetNextResponse and reads the other columns of each row by its index. It passes each
 * built Supply to Statistic.AddSupply, then makes a second pass over the device's SuppliesList.
 * That pass splits part and serial numbers out of descriptions, applies a part number capacity
 * table and settles the remaining status. GetColorantValue maps free colorant text to a fixed
 * color word. LoadCountersList lets the base loader fill CountersList, adds one counter built from
 * two OIDs, then clears or removes some inherited ones.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class Xerox700DigitalColorPress : XeroxStatistics
    {
        public Xerox700DigitalColorPress(PrinterDevice device)
        {
            _printerDevice = device;
        }




        public override void LoadSuppliesList()
        {
            // strDescrOID is passed by ref and advanced by each GetNextResponse call; the other
            // prefixes end in a dot so the row index can be appended to them directly.
            string strDescrOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string strLevelOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string strSuppliesLevelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string strSuppliesTypeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string strUnitOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string strColorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string strColorantIndexOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // The loop ends when the walk leaves the description column, when any read in the
            // outer try throws, or when a description comes back empty.
            while (true)
            {
                Supply supply = new Supply();


                try
                {
                    supply.Description = SnmpHelper.GetNextResponse(ref strDescrOID, _printerDevice).ToString();
                    // Once the OID returned by the walk falls outside the description column, the
                    // value just read belongs to another column, so the loop stops before that
                    // supply is added.
                    if (!strDescrOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    {
                        break;
                    }
                    if (supply.Description != null)
                    {
                        // These replacements happen before the second pass, so the part and serial
                        // number parsing sees the substituted text.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last OID component: after the walk returns an OID
                        // ending .6.1.3, iIndex is 3 and every column below is read at .1.3.
                        int iIndex = Convert.ToInt32(strDescrOID.Substring(strDescrOID.LastIndexOf(".") + 1));

                        supply.ClientControlID = iIndex.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(strSuppliesTypeOID + iIndex.ToString(), _printerDevice);
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(strColorantIndexOID + iIndex.ToString(), _printerDevice);
                        // The colorant name sits in a separate table indexed by ColorantIndex, not
                        // by the supply row, so ColorantIndex must be read first.
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(strColorantValueOID + supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(strSuppliesLevelOID + iIndex.ToString(), _printerDevice);
                        supply.Unit = SnmpHelper.GetResponseInt32(strUnitOID + iIndex.ToString(), _printerDevice);
                        // MaxCapacity is read from the column held in strLevelOID, while Level
                        // comes from strSuppliesLevelOID.
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(strLevelOID + iIndex.ToString(), _printerDevice);

                        try
                        {
                            // A negative level other than -3 is replaced by a value from one fixed
                            // device-wide OID, which also becomes StatusRemain; a level of -3 is
                            // kept.
                            if (supply.Level < 0 && supply.Level != -3)
                            {
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supply.StatusRemain = supply.Level;
                            }

                            // A level above 100 with no positive capacity cannot be turned into a
                            // percentage, so both fields become -3; because Level is then -3, the
                            // percentage step below is skipped.
                            if (supply.Level > 100 && supply.MaxCapacity <= 0)
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }

                            //calcula a porcentagem de suprimento disponivel
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                // Example: Level 1500 and MaxCapacity 3000 give 1500 / 3000 * 100
                                // = 50. Convert.ToInt32 rounds the double to the nearest integer,
                                // and halves go to the even neighbour.
                                supply.StatusRemain = Convert.ToInt32((Convert.ToDouble(supply.Level) / Convert.ToDouble(supply.MaxCapacity)) * 100);
                            }

                            if (supply.Type == SupplyType.Media)
                            {
                                // Media entries get MaxCapacity -2 only after the percentage step,
                                // so that step has already used the capacity read from the device.
                                supply.MaxCapacity = -2;
                            }

                        }
                        catch
                        {

                            // A failure in these calculations is marked with Level -999, and the
                            // supply is still added below.
                            supply.Level = -999;
                        }
                    }
                }
                catch
                {
                    // A failed read of any column ends the whole walk, and the partly built supply
                    // is not added.
                    break;
                }

                //se a descrição do suprimento for em branco o lopp foi terminado
                if (supply.Description.Length == 0)
                {
                    break;
                }


                Statistic.AddSupply(_printerDevice, supply);
            }


            // This second pass takes the first description pattern that matches, in this order:
            // "p/n", "sn", "s/n:crum", "s/n", ", pn", "reorder number" and "reorder numbers".
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // iPos is the last space in the description; the part number is taken after it
                    // or, when a "(" exists, between it and the first "(".
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int iPos;
                        int iPosTo;
                        iPos = supply.Description.LastIndexOf(" ");
                        iPosTo = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            // Example: for "Drum Cartridge, P/N ZZ99" the last space is at 19 and
                            // the length is 24, so iPosTo is 5, PartNumber is "ZZ99" and
                            // Description becomes "Drum Cartridge (ZZ99)".
                            iPosTo = supply.Description.Length - iPos;

                            string strData;
                            strData = supply.Description.Substring(iPos, iPosTo).Trim();
                            supply.PartNumber = strData;
                            // The rebuilt description keeps only the text before the first comma.
                            // With no comma, Substring throws and the catch below clears
                            // PartNumber.
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // With "110 v", the part number starts 14 characters before the
                                // last space and ends at the last "(". The continue then skips the
                                // rest of this iteration, including the PartNumber cleanup, the
                                // capacity table, the status step and the WasteToner retyping.
                                iPos = iPos - 14;
                                iPosTo = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(iPos, iPosTo - iPos).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                // This is the length from the last space to the first "(", used by
                                // the block below while PartNumber is still empty. If the "("
                                // comes before the last space, the length is negative, Substring
                                // throws and the catch clears PartNumber.
                                iPosTo = supply.Description.IndexOf("(") - iPos;
                            }

                        }

                        if (supply.PartNumber.Length == 0)
                        {
                            string strData = supply.Description.Substring(iPos, iPosTo).Trim();
                            supply.PartNumber = strData;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            // Unless one of the listed part numbers appears, a description
                            // containing "genuine xerox" is cut to the text after that phrase and
                            // the character after it. The single & evaluates every test.
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 &
                               supply.Description.ToLower().IndexOf("108r00724") == -1 &
                               supply.Description.ToLower().IndexOf("108r00725") == -1 &
                               supply.Description.ToLower().IndexOf("108r00727") == -1 &
                               supply.Description.ToLower().IndexOf("108r00676") == -1 &
                               supply.Description.ToLower().IndexOf("109r00754") == -1 &
                               supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                //cortar até a parte esperada

                                iPos = supply.Description.ToLower().IndexOf("genuine xerox") + ("genuine xerox".Length + 1);
                                iPosTo = supply.Description.Length - iPos;
                                supply.Description = supply.Description.Substring(iPos, iPosTo).Trim();
                            }

                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // This is checked before the "s/n" forms, so any description containing
                        // "sn" anywhere takes this branch. The serial number is the text after the
                        // first "sn", and the description is the text before it with semicolons
                        // turned into spaces.
                        int iPos = supply.Description.ToLower().IndexOf("sn");

                        supply.SerialNumber = supply.Description.Substring(iPos + 2);
                        supply.Description = supply.Description.Substring(0, iPos);

                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int iPos = supply.Description.ToLower().IndexOf("s/n:crum");

                        // The cut skips nine characters from the start of the match, one more than
                        // the length of "s/n:crum".
                        supply.SerialNumber = supply.Description.Substring(iPos + 9);
                        supply.Description = supply.Description.Substring(0, iPos);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int iPos = supply.Description.ToLower().IndexOf("s/n");

                        // Here the serial number keeps the "s/n" text it starts with.
                        supply.SerialNumber = supply.Description.Substring(iPos);
                        supply.Description = supply.Description.Substring(0, iPos);
                    }

                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // These are the same cuts as in the "p/n" branch. The exception is the "("
                        // case without "110 v", where the part number is set here directly from
                        // the span between the last space and the first "(".
                        int iPos;
                        int iPosTo;
                        iPos = supply.Description.LastIndexOf(" ");
                        iPosTo = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            iPosTo = supply.Description.Length - iPos;

                            string strData;
                            strData = supply.Description.Substring(iPos, iPosTo).Trim();
                            supply.PartNumber = strData;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                iPos = iPos - 14;
                                iPosTo = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(iPos, iPosTo - iPos).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                iPosTo = supply.Description.IndexOf("(") - iPos;
                                supply.PartNumber = supply.Description.Substring(iPos, iPosTo).Trim();
                            }

                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // In the singular form the part number is the text after the last space,
                        // and the rebuilt description has no space before "(".
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {

                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // With "(standard capacity)", the part number is the text between the
                            // last space and the last comma, with commas removed. If the last
                            // comma comes before the last space, the length is negative and the
                            // catch clears PartNumber.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), (supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" "))).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise the text after the last comma is kept.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }

                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }

                }
                catch
                {
                    // Any failed cut in the chain above clears the part number, which sends the
                    // supply to the model-based branch below instead of the table.
                    supply.PartNumber = "";
                }


                // Commas and semicolons are stripped before the lookup, so the case labels contain
                // neither.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");



                if (supply.PartNumber.Length > 0)
                {
                    // The table is skipped for Media supplies of a "workcentre 6400x". A part
                    // number that is not in the table keeps its current MaxCapacity.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" || supply.Type != SupplyType.Media)
                    {
                        // The lookup is case-insensitive because the key is lowercased, and
                        // stacked case labels let several part numbers share one capacity.
                        switch (supply.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                supply.MaxCapacity = 3000;
                                break;

                            case "108r00672":
                                supply.MaxCapacity = 6000;
                                break;

                            case "108r00688":
                                supply.MaxCapacity = 1000;
                                break;

                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                supply.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                supply.MaxCapacity = 10000;
                                break;

                            case "113r00712":
                                supply.MaxCapacity = 19000;
                                break;

                            case "108r00717":
                            case "108r00718":
                                supply.MaxCapacity = 200000;
                                break;

                            case "006r01275":
                                supply.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                supply.MaxCapacity = 35000;
                                break;

                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                supply.MaxCapacity = 14000;
                                break;

                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                supply.MaxCapacity = 30000;
                                break;

                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                supply.MaxCapacity = 12000;
                                break;

                            case "106r01221":
                                supply.MaxCapacity = 18000;
                                break;

                            case "115r00055":
                            case "115r00056":
                                supply.MaxCapacity = 100000;
                                break;

                            case "115r00059":
                                supply.MaxCapacity = 150000;
                                break;

                            case "106r01368":
                                supply.MaxCapacity = 22000;
                                break;

                            case "108r00815":
                            case "108r00816":
                                supply.MaxCapacity = 120000;
                                break;

                            case "604k62200":
                            case "604k62210":
                                supply.MaxCapacity = 600000;
                                break;

                            default:
                                break;
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // This runs only when no part number was found: for a model containing
                    // "workcentre 5020", the capacity is set from the description, and toner is
                    // tested before drum.
                    if (supply.Description.ToLower().Contains("toner"))
                    {
                        supply.MaxCapacity = 12000;
                    }
                    else if (supply.Description.ToLower().Contains("drum"))
                    {
                        supply.MaxCapacity = 22000;
                    }
                }

                // Unit 19 or a non-positive capacity skips CalcStatusSupply. Example: Unit 7,
                // MaxCapacity 0 and Level 250 give -3 in both fields; otherwise a StatusRemain of
                // 0 or less is replaced by Level.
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

                // This runs once per outer supply and retypes every WasteToner entry in the whole
                // list as Toner, including entries the outer loop has not reached yet.
                foreach (Supply supply2 in _printerDevice.SuppliesList)
                {
                    if (supply2.Type == SupplyType.WasteToner)
                    {
                        supply2.Type = SupplyType.Toner;
                    }
                }


            }

        }


        private string GetColorantValue(string lexColorValue)
        {
            // Matching is case-insensitive and the first color tested wins, so a value containing
            // both "cyan" and "blue" gives "Cyan". Spanish and Portuguese names are also accepted
            // for black, cyan and yellow.
            if (lexColorValue.ToLower().IndexOf("black") > -1 | lexColorValue.ToLower().Contains("negro") | lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 | lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 | lexColorValue.ToLower().Contains("amarillo") | lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            if (lexColorValue.ToLower().IndexOf("white") > -1)
            {
                return "White";
            }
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
            // Returned when none of the listed names appears, including for an empty string.
            return "NoApply";

        }

        public override void LoadCountersList()
        {

            // The base loader fills CountersList first; the counter added next and the edits after
            // it work on that list.
            base.LoadCountersList();

            Counter counter = new Counter(CounterType.MetroPrinted);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            // Total is the sum of the two reads, so Mono 1200 and Color 800 give 2000.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);





            foreach (var counterAux in _printerDevice.CountersList)
            {
                // Mono and Color of these two counter types are zeroed, not removed, so both
                // counters stay in the list.
                if (counterAux.Type == Counters.CounterType.MetroPrintedPagesPrinter)
                {
                    counterAux.Mono = 0;
                    counterAux.Color = 0;
                }
                if (counterAux.Type == Counters.CounterType.MetroPrinted2Printer)
                {
                    counterAux.Mono = 0;
                    counterAux.Color = 0;
                }


            }

            foreach (var counterAux in _printerDevice.CountersList)
            {
                // Only the first counter of each type is removed; the break leaves the foreach
                // right after Remove, so enumeration never continues over the changed collection.
                if (counterAux.Type == Counters.CounterType.MetroPrintedColorPrinter)
                {
                    _printerDevice.CountersList.Remove(counterAux);
                    break;
                }
            }
            foreach (var counterAux in _printerDevice.CountersList)
            {
                if (counterAux.Type == Counters.CounterType.MetroPrintedMonoPrinter)
                {
                    _printerDevice.CountersList.Remove(counterAux);
                    break;
                }
            }



        }


    }
}
