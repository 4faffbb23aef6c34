/*
 * Reads a Xerox printer's supplies over SNMP, corrects their values, and clears two counter types
 * after the base class has loaded the counters. LoadSuppliesList first walks the supply
 * description column with GetNextResponse, reads each row's type, colorant, level, unit and
 * capacity by row index, and passes each Supply to Statistic.AddSupply. A second pass over
 * _printerDevice.SuppliesList splits part and serial numbers out of the descriptions, sets
 * MaxCapacity from a part-number table and settles StatusRemain. GetColorantValue supplies the
 * colour names used in the first pass.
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
    class XeroxPhaser6700DN : XeroxStatistics     
    {
        /// <summary>
        /// Keeps the device that every SNMP call and list update in this class is made against.
        /// </summary>
        public XeroxPhaser6700DN(PrinterDevice device)
        {
            _printerDevice = device;
        }

        /// <summary>
        /// Fills the device's supply list and then post-processes every entry in it; nothing here
        /// clears SuppliesList first.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The description OID is the walk cursor and is rewritten by each GetNextResponse
            // call. The other prefixes end in a dot so a row index can be appended; for example
            // lsSupplyMaxCapacityOID plus 2 gives .1.3.6.1.2.1.43.11.1.1.8.1.2.
            string lsSupplyDescriptionOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string lsSupplyMaxCapacityOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string lsSupplyRemainLevelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string lsSupplyOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string lsSupplyLevelRemainIndexOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string lsSupplyColorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string lsSupplyColorantOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";


            // The walk ends when the cursor leaves the description column, when the outer try
            // catches any exception, or when a description is empty.
            while(true)
            {
                Supply supply = new Supply();

                try
                {
                    // The cursor is passed by ref, and the code below reads the row index from it,
                    // so each turn of the loop reads the next row.
                    supply.Description = SnmpHelper.GetNextResponse(ref lsSupplyDescriptionOID, _printerDevice).ToString();

                    // Once the returned OID lacks the description-column prefix, the table has
                    // been fully walked.
                    if (!lsSupplyDescriptionOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;

                    if (supply.Description != null)
                    {
                        // Replaces '?' and '‡' with 'ç' and 'Æ' with 'ã' in every description, so
                        // any literal question mark also becomes 'ç'.
                        supply.Description = supply.Description.
                            Replace("?", "ç").
                            Replace("‡", "ç").
                            Replace("Æ", "ã");

                        // The row index is the last OID component; for example a cursor ending in
                        // ".6.1.4" gives 4. The index keys the reads below and is kept as
                        // ClientControlID.
                        int liIndex = Convert.ToInt32(lsSupplyDescriptionOID.Substring(lsSupplyDescriptionOID.LastIndexOf(".") + 1));

                        supply.ClientControlID = liIndex.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lsSupplyOID + liIndex.ToString(), _printerDevice);
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(lsSupplyColorantOID +  liIndex.ToString(), _printerDevice);
                        // The colorant value is fetched at the row's ColorantIndex, not at the row
                        // index, and then reduced to a colour name.
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(lsSupplyColorantValueOID + supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(lsSupplyRemainLevelOID + liIndex.ToString(), _printerDevice);
                        // Unit is a raw code; 19 and 7 get special handling below and in the
                        // second pass.
                        supply.Unit = SnmpHelper.GetResponseInt32(lsSupplyLevelRemainIndexOID + liIndex.ToString(), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(lsSupplyMaxCapacityOID + liIndex.ToString(), _printerDevice);

                        // Only the adjustments are guarded here. A failure leaves the supply in
                        // the list with Level -999 instead of ending the walk.
                        try
                        {
                            #region Para todos os Consumíveis que forem indiferentes
                            if (supply.Level < 0 && supply.Level != -3)//diferente de SomeremainigSupply
                            {
                                // The replacement comes from one device-wide OID with no row
                                // index, so every supply that falls into this branch gets the same
                                // level.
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
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32((((double)supply.Level / (double)supply.MaxCapacity) * 100));
                                // After the percentage is stored, MaxCapacity is set to -2. For
                                // example, Level 1500 and MaxCapacity 6000 give StatusRemain 25
                                // and MaxCapacity -2. Unless the part-number table later sets a
                                // capacity, the final step keeps that 25.
                                supply.MaxCapacity = -2;
                            }
                            // This check runs last, so unit 19 always ends with MaxCapacity -2,
                            // and the second pass then skips CalcStatusSupply for it.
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
                    // A failed read of any column ends the whole walk; supplies already added are
                    // kept.
                    break;
                }

                // An empty description ends the walk without adding this supply.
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
                    // Example: "Imaging Unit, P/N 108R00645" has no parenthesis, so the word after
                    // the last space becomes the part number and the description becomes "Imaging
                    // Unit (108R00645)". Without a comma, IndexOf returns -1 and Substring throws.
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)//para identificar as impressoras da xerox que separam a descrição com P/N
                    {
                        // liStart marks the last space, where the trailing word begins; liLenght
                        // is recomputed on each path before use.
                        int liStart = supply.Description.LastIndexOf(" "),
                            liLenght = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            liLenght = supply.Description.Length - liStart;
                            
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
                                // the layout "110 Volt Print Cartridge (108R00669)".
                                liStart = supply.Description.LastIndexOf("(") + 1;
                                liLenght = supply.Description.LastIndexOf(")");
                                // liLenght holds the index of the last ')' here, so the length
                                // taken spans the text between the parentheses.
                                supply.PartNumber = supply.Description.Substring(liStart, liLenght - liStart).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                // continue skips the comma and semicolon cleanup, the capacity
                                // lookup and the final status step for this supply.
                                continue;
                            }

                            // The part number is taken from the last space up to the first '('. If
                            // the last space falls after that '(', the length is negative,
                            // Substring throws and the catch empties PartNumber.
                            liLenght = supply.Description.IndexOf("(") - liStart;
                        }

                        // Runs when the paths above set no part number, mainly the parenthesis
                        // case without "110 v".
                        if (supply.PartNumber.Length == 0)
                        {
                            string lsPartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.PartNumber = lsPartNumber; 
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            //Tratamento do Genuine Xerox para separar a descrição "disco do filme" do modelo
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 && supply.Description.ToLower().IndexOf("108r00724") == -1 && supply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00727") == -1 && supply.Description.ToLower().IndexOf("108r00676") == -1 && supply.Description.ToLower().IndexOf("109r00754") == -1)
                            {
                                // Strips the "genuine xerox" prefix, except for the listed part
                                // numbers. Both IndexOf calls ignore case.
                                if (supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                                {
                                    // Skips the phrase and one character after it. For example,
                                    // "Genuine Xerox Drum (108R00645)" starts at index 14 and
                                    // becomes "Drum (108R00645)".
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
                        // serial is everything after the two letters, and the description keeps
                        // what comes before them with semicolons turned into spaces; for example
                        // "Toner;SN9876" gives "9876" and "Toner ".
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
                        // example, "Drum S/N:CRUM 55" gives serial "55" and description "Drum ".
                        supply.SerialNumber = supply.Description.Substring(liStart + 9);
                        supply.Description = supply.Description.Substring(0, liStart);
                    }
                    //Utilizado pra encontrar o serial, normalmente vem como "S/N xxxx".
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int liStart = supply.Description.ToLower().IndexOf("s/n");
                        // The serial keeps the "S/N" marker itself; for example "Toner S/N 77"
                        // gives "S/N 77".
                        supply.SerialNumber = supply.Description.Substring(liStart);
                        supply.Description = supply.Description.Substring(0, liStart);
                    }
                    // Trata a descrição com Pn separado com vírgula
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)//para identificar as impressoras da xerox que separam a descrição com P/N
                    {
                        // Same parsing as the P/N branch, except that each path assigns PartNumber
                        // directly.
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
                                // continue skips the cleanup, the capacity lookup and the final
                                // status step for this supply.
                                continue;
                            }

                            // This gives a part number only when no space lies between it and the
                            // first '('; otherwise the length is zero or negative.
                            liLenght = supply.Description.IndexOf("(") - liStart;
                            supply.PartNumber = supply.Description.Substring(liStart, liLenght).Trim();
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                    }
                    //Tratamento para identificar part numbers com outras descriptions
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word becomes the part number and is written back with no space
                        // before the parenthesis; for example "Drum, reorder number 108R00645"
                        // becomes "Drum(108R00645)".
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // The part number is the text from the last space to the last comma.
                            // If the last comma comes before the last space, the negative length
                            // throws and the catch empties PartNumber.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise everything after the last comma is taken.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }
                        // Text before the first comma plus the part number in parentheses, with no
                        // separating space.
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch
                {
                    // An empty part number sends the supply to the Workcentre 5020 fallback or
                    // straight to the status step.
                    supply.PartNumber = "";
                }
                // Removes stray commas and semicolons before the part number is used as a lookup
                // key.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

                // Obter o tamanho máximo através do part number
                if (supply.PartNumber.Length > 0)
                {
                    // For the model named exactly "workcentre 6400x" (any case), toner keeps the
                    // capacity from the device; other supplies are looked up.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" || supply.Type != SupplyType.Toner)
                    {
                        // The lookup ignores case, and unlisted part numbers leave MaxCapacity
                        // unchanged; for example "108R00672" sets 6000.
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
                // StatusRemain of 0 or less takes the level.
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
        /// word appears in the text; no match gives "NoApply". Because matching is by substring,
        /// "cyan blue" gives "Cyan".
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
        /// After the base class fills CountersList, Mono and Color are zeroed on every counter of
        /// either MonoA4EquivalentImpressions type; there is no early exit.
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
                }
                if (e.Type == CounterType.MonoA4EquivalentImpressionsWorkCentre6505)
                {
                    e.Mono = 0;
                    e.Color = 0;
                }
            }
        }
    }
}
