/*
 * Reads a Xerox printer's supplies over SNMP, corrects their values, and resets one counter after
 * the base class has loaded the counters. LoadSuppliesList makes two passes. The first walks the
 * supply description column with GetNextResponse, reads the other columns for each row index and
 * passes each Supply to Statistic.AddSupply. The second walks _printerDevice.SuppliesList: it
 * splits part and serial numbers out of the descriptions, looks up MaxCapacity by part number and
 * settles StatusRemain. GetColorantValue turns the raw colorant text into a fixed colour name
 * during the first pass.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Model-specific statistics; _printerDevice, set by the constructor, is the state that both
    /// Load methods read and update.
    /// </summary>
    class XeroxPhaser6500N : XeroxStatistics 
    {
        /// <summary>
        /// Keeps the device that every SNMP call and list update in this class is made against.
        /// </summary>
        public XeroxPhaser6500N(PrinterDevice device)
        {
            _printerDevice = device;
        }

        /// <summary>
        /// Fills the device's supply list and then post-processes every entry in it; nothing here
        /// clears SuppliesList before the walk starts.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The description OID is the walk cursor: it has no trailing dot and GetNextResponse
            // overwrites it. The other prefixes end in a dot so a row index can be appended; for
            // example lsSupplyOID plus 3 gives .1.3.6.1.2.1.43.11.1.1.5.1.3.
            string lsSupplyDescriptionOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string lsSupplyMaxCapacityOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string lsSupplyRemainLevelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string lsSupplyOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string lsSupplyLevelRemainIndexOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string lsSupplyColorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string lsSupplyColorantOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";


            // The walk ends on any of three conditions: the cursor leaves the description column,
            // any exception is thrown in the outer try, or a description comes back empty.
            while(true)
            {
                Supply supply = new Supply();

                try
                {
                    // The cursor is passed by ref, and the code below reads the row index from it
                    // after the call, so each turn of the loop moves one row further down the
                    // column.
                    supply.Description = SnmpHelper.GetNextResponse(ref lsSupplyDescriptionOID, _printerDevice).ToString();

                    // Once the walk steps past the description column, the returned OID no longer
                    // carries this prefix; that is how the end of the table is found.
                    if (!lsSupplyDescriptionOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;

                    if (supply.Description != null)
                    {
                        // Replaces '?' and '‡' with 'ç' and 'Æ' with 'ã' in every description, so
                        // any literal question mark from the device also becomes 'ç'.
                        supply.Description = supply.Description.
                            Replace("?", "ç").
                            Replace("‡", "ç").
                            Replace("Æ", "ã");

                        // The row index is the last OID component; for example
                        // .1.3.6.1.2.1.43.11.1.1.6.1.3 gives 3. It keys every column read below
                        // and is kept as ClientControlID.
                        int liIndex = Convert.ToInt32(lsSupplyDescriptionOID.Substring(lsSupplyDescriptionOID.LastIndexOf(".") + 1));

                        supply.ClientControlID = liIndex.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lsSupplyOID + liIndex.ToString(), _printerDevice);
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(lsSupplyColorantOID +  liIndex.ToString(), _printerDevice);
                        // The colorant value is read at the row's ColorantIndex, not at the row
                        // index, and is then reduced to a colour name.
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(lsSupplyColorantValueOID + supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(lsSupplyRemainLevelOID + liIndex.ToString(), _printerDevice);
                        // Unit is a raw code; the adjustments below and the second pass give
                        // special handling to 19 and to 7.
                        supply.Unit = SnmpHelper.GetResponseInt32(lsSupplyLevelRemainIndexOID + liIndex.ToString(), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(lsSupplyMaxCapacityOID + liIndex.ToString(), _printerDevice);

                        // Only the adjustments are guarded here. A failure in them leaves the
                        // supply in the list with Level -999 instead of ending the walk.
                        try
                        {
                            #region Para todos os Consumíveis que forem indiferentes
                            if (supply.Level < 0 && supply.Level != -3)//diferente de SomeremainigSupply
                            {
                                // The replacement comes from one device-wide OID with no row
                                // index, so every supply that falls into this branch gets the same
                                // value.
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                //A Xerox tem um OID que retorna o valor que o toner tem reserva (snmpwalk -c public -v 1 "ip impressora" 1.3.6.1.4.1.236.11.5.1.1.9.14.0)
                                supply.StatusRemain = supply.Level;
                            }
                            // A level above 100 with no positive capacity cannot be turned into a
                            // percentage, so the supply is marked -3.
                            if (supply.Level > 100 && supply.MaxCapacity <= 0)
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }
                            // Example: Level 1500 and MaxCapacity 6000 give StatusRemain 25. A
                            // capacity from 1 to 100 with a level above 100 matches neither this
                            // branch nor the one above.
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32((((double)supply.Level / (double)supply.MaxCapacity) * 100));
                            }
                            // This check runs last, so with unit 19 MaxCapacity always ends as -2,
                            // whatever the device reported. In the second pass, unit 19 also stops
                            // CalcStatusSupply from running.
                            if (supply.Unit == 19)  //O valor 19 é o Remaining Supply e o Level é a quantidade disponivel do toner
                                supply.MaxCapacity = -2; //Nesse caso nao se tem a max Capacity
                            #endregion
                        } catch 
                        {
                            // -999 marks a supply whose adjustments threw; the supply is still
                            // added below.
                            supply.Level = -999;
                        }
                    }
                } catch
                {
                    // A failure while reading a row, including a failed GetNextResponse, ends the
                    // whole walk; supplies already added are kept.
                    break;
                }

                // An empty description also ends the walk, and this supply is not added.
                if (supply.Description.Length == 0)
                    break;

                // Reached only for rows that passed the prefix check and have a non-empty
                // description.
                Statistic.AddSupply(_printerDevice, supply);
            }

            //Gets the serial, part and fixing the description if needed
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Only the first branch whose marker appears in the lower-cased description runs.
                // Any exception while parsing leads to the catch, which empties PartNumber.
                try
                {
                    // Example: "Print Cartridge, P/N 108R00669" has no parenthesis, so the word
                    // after the last space becomes the part number and the description becomes
                    // "Print Cartridge (108R00669)". A description with no comma makes IndexOf
                    // return -1, so Substring throws.
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)//para identificar as impressoras da xerox que separam a descrição com P/N
                    {
                        // liStart marks the last space, where the trailing word begins; liLenght
                        // is recomputed in each path before it is used.
                        int liStart = supply.Description.LastIndexOf(" "),
                            liLenght = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            liLenght = supply.Description.Length - liStart;
                            
                            // Trim removes the space that liStart points at, leaving just the
                            // trailing word.
                            string lsPartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.PartNumber = lsPartNumber;

                            // Keeps only the text before the first comma and appends the part
                            // number in parentheses.
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            //110 Volt Replacement Parts, 110 Volt Print Cartridge (108R00669)
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // Takes the part number from inside the last parentheses, as in
                                // "110 Volt Print Cartridge (108R00669)".
                                liStart = supply.Description.LastIndexOf("(") + 1;
                                liLenght = supply.Description.LastIndexOf(")");
                                // liLenght holds the index of the last ')' here, so the length
                                // taken is the distance between the two parentheses.
                                supply.PartNumber = supply.Description.Substring(liStart, liLenght - liStart).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                            }

                            // Without "110 v", the part number is taken from the last space up to
                            // the first '('. If the last space lies after that '(', the length is
                            // negative, Substring throws and the catch empties PartNumber.
                            liLenght = supply.Description.IndexOf("(") - liStart;
                        }

                        // Runs when the paths above set no part number, mainly the parenthesis
                        // case without "110 v"; that 110 V path has already set one.
                        if (supply.PartNumber.Length == 0)
                        {
                            string lsPartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.PartNumber = lsPartNumber; 
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            //Tratamento do Genuine Xerox para separar a descrição "disco do filme" do modelo
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 && supply.Description.ToLower().IndexOf("108r00724") == -1 && supply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00727") == -1 && supply.Description.ToLower().IndexOf("108r00676") == -1 && supply.Description.ToLower().IndexOf("109r00754") == -1)
                            {
                                // Strips the "genuine xerox" prefix from the description. The
                                // listed part numbers are exempt. The match ignores case.
                                if (supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                                {
                                    // Skips the phrase and the one character after it. For
                                    // example, "Genuine Xerox Toner (106R01294)" starts at index 0
                                    // + 13 + 1 = 14 and becomes "Toner (106R01294)".
                                    liStart = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                    liLenght = supply.Description.Length - liStart;
                                    supply.Description = supply.Description.Substring(liStart, liLenght).Trim();
                                }
                            }
                        }
                    }
                    //Utilizado pra encontrar o serial, normalmente vem como "S/N xxxx".
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // "sn" is matched in any position and is tested before the S/N forms. The
                        // serial is everything after those two letters, and the description keeps
                        // what comes before them with semicolons turned into spaces; for example
                        // "Drum;SN12345" gives serial "12345" and description "Drum ".
                        int liStart = supply.Description.ToLower().IndexOf("sn");
                        supply.SerialNumber = supply.Description.Substring(liStart + 2);
                        supply.Description = supply.Description.Substring(0, liStart);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    //Utilizado pra encontrar o serial, normalmente vem como "S/N:CRUM xxxx".
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int liStart = supply.Description.ToLower().IndexOf("s/n:crum");
                        // The offset 9 skips the eight characters of "s/n:crum" and one more. For
                        // example, "Toner S/N:CRUM 0123" gives serial "0123" and description
                        // "Toner ".
                        supply.SerialNumber = supply.Description.Substring(liStart + 9);
                        supply.Description = supply.Description.Substring(0, liStart);
                    }
                    //Utilizado pra encontrar o serial, normalmente vem como "S/N xxxx".
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int liStart = supply.Description.ToLower().IndexOf("s/n");
                        // Here the serial keeps the "S/N" marker itself; for example "Toner S/N
                        // 77" gives serial "S/N 77" and description "Toner ".
                        supply.SerialNumber = supply.Description.Substring(liStart);
                        supply.Description = supply.Description.Substring(0, liStart);
                    }
                    // Trata a descrição com Pn separado com vírgula
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)//para identificar as impressoras da xerox que separam a descrição com P/N
                    {
                        // Same parsing as the P/N branch, but each path assigns PartNumber
                        // directly instead of going through a later empty check.
                        int liStart = supply.Description.LastIndexOf(" "),
                            liLenght = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            liLenght = supply.Description.Length - liStart;

                            string lsPartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.PartNumber = lsPartNumber;

                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            //110 Volt Replacement Parts, 110 Volt Print Cartridge (108R00669)
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                liStart = supply.Description.LastIndexOf("(") + 1;
                                liLenght = supply.Description.LastIndexOf(")");
                                supply.PartNumber = supply.Description.Substring(liStart, liLenght - liStart).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                // continue skips the comma and semicolon cleanup, the capacity
                                // lookup and the final status step for this supply.
                                continue;
                            }

                            // This yields a part number only when no space falls between it and
                            // the first '('; otherwise the length is zero or negative.
                            liLenght = supply.Description.IndexOf("(") - liStart;
                            supply.PartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                    }
                    //Tratamento para identificar part numbers com outras descriptions
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // Takes the last word as the part number and writes it back with no space
                        // before the parenthesis; for example "Toner, reorder number 106R01294"
                        // becomes "Toner(106R01294)".
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number is the text from the last space to the last comma.
                            // This needs the last comma to come after the last space; otherwise
                            // the negative length throws and the catch empties PartNumber.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise, everything after the last comma is taken.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }
                        // Text before the first comma plus the part number in parentheses, again
                        // with no separating space.
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch
                {
                    // After a parsing failure the part number is empty, so the supply either goes
                    // to the Workcentre 5020 fallback or goes straight to the status step.
                    supply.PartNumber = "";
                }
                // Strips commas and semicolons left by any branch before the part number is used
                // as a lookup key.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

                // Obter o tamanho máximo através do part number
                if (supply.PartNumber.Length > 0)
                {
                    // For the model named exactly "workcentre 6400x" (any case), toner keeps the
                    // capacity read from the device; every other supply goes through the table.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" || supply.Type != SupplyType.Toner)
                    {
                        // The lookup ignores case. A part number that is not listed leaves
                        // MaxCapacity unchanged; for example "108R00669" sets 3000.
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


                // CalcStatusSupply runs when a positive capacity is known and the unit is not 19.
                // A unit-7 supply with capacity 0 and a level above 100 is marked -3. Otherwise a
                // StatusRemain of 0 or less takes the level; for example unit 19, Level 40 and
                // StatusRemain 0 give 40.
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
        /// Returns the first colour, in the order checked, whose English, Spanish or Portuguese
        /// word appears anywhere in the text; no match gives "NoApply". Matching is by substring,
        /// so "black and blue" gives "Black".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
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

        /// <summary>
        /// Lets the base class fill CountersList, then zeroes Mono and Color on the first
        /// MonoA4EquivalentImpressions counter only; the break leaves any later counter of that
        /// type as loaded.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter e in _printerDevice.CountersList)
            {
                if (e.Type == CounterType.MonoA4EquivalentImpressions)
                {
                    e.Mono = 0;
                    e.Color = 0;
                    break;
                }
            }
        }

    }
}
