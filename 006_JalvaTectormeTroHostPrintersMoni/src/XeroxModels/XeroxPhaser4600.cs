/*
 * Reads a printer's supply table over SNMP, then cleans up each supply's description, part or
 * serial number, capacity and remaining status, and corrects the counters built by the base class.
 * LoadSuppliesList first walks the description column with get-next requests, uses each row index
 * to read the sibling columns, and passes each Supply to Statistic.AddSupply. A second pass over
 * every supply in _printerDevice.SuppliesList parses the text, maps known part numbers to fixed
 * capacities and decides how StatusRemain is set. GetColorantValue turns a colorant name into a
 * fixed colour word. LoadCountersList depends on base.LoadCountersList having filled CountersList
 * before it edits the entries.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxPhaser4600 : XeroxStatistics
    {
        public XeroxPhaser4600(PrinterDevice device)
        {
            this._printerDevice = device;
        }

        public override void LoadSuppliesList()
        {
            // Column prefixes of the supply table. All except the description prefix end with a
            // dot so that a row index can be appended. lexOIDsuppliesDesc is the walk cursor: it
            // is passed by ref, and the loop reads it back as the OID of the row that was
            // returned.
            string lexOIDsuppliesDesc = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string lexOIDsuppliesCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string lexOIDsuppliesLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string lexOIDSuppliesType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string lexOIDSuppliesUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string lexOIDColorantsValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string lexOIDColorantsIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            
            // Ends only when the walk leaves the description column, when a read throws, or when a
            // row has an empty description.
            while (true)
            {
                Supply oSupply = new Supply();

                try
                {
                    // A get-next request returns the row after the cursor, so the first call, made
                    // with the bare column OID, yields the first row.
                    oSupply.Description = SnmpHelper.GetNextResponse(ref lexOIDsuppliesDesc, this._printerDevice).ToString();

                    // When the returned OID no longer contains the description column, the walk
                    // has gone past the last row.
                    if (!lexOIDsuppliesDesc.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;

                    if (oSupply.Description != null)
                    {
                        // Swaps specific characters in the raw description for 'ç' and 'ã'. Each
                        // Replace call changes every occurrence.
                        oSupply.Description = oSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last OID component. For example, a returned OID
                        // ending in '.6.1.3' gives 3, and 3 is appended to each column prefix
                        // below. A tail that is not a number throws, and the outer catch then ends
                        // the walk.
                        int lexIndex = Convert.ToInt32(lexOIDsuppliesDesc.Substring(lexOIDsuppliesDesc.LastIndexOf(".") + 1));

                        oSupply.ClientControlID = lexIndex.ToString();
                        // Type, colorant index, level, unit and capacity come from the same row.
                        // The colorant name is read from a different table at the row's colorant
                        // index and then reduced to a colour word.
                        oSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(lexOIDSuppliesType + lexIndex.ToString(), this._printerDevice);
                        oSupply.ColorantIndex = SnmpHelper.GetResponseInt32(lexOIDColorantsIndex + lexIndex.ToString(), this._printerDevice);
                        oSupply.ColorantValue = this.GetColorantValue(SnmpHelper.GetResponse(lexOIDColorantsValue + oSupply.ColorantIndex.ToString(), this._printerDevice).ToString());
                        oSupply.Level = SnmpHelper.GetResponseInt32(lexOIDsuppliesLevel + lexIndex.ToString(), this._printerDevice);
                        oSupply.Unit = SnmpHelper.GetResponseInt32(lexOIDSuppliesUnit + lexIndex.ToString(), this._printerDevice);
                        oSupply.MaxCapacity = SnmpHelper.GetResponseInt32(lexOIDsuppliesCapacity + lexIndex.ToString(), this._printerDevice);

                        try
                        {
                            // A negative level other than -3 is replaced by one scalar value read
                            // from a fixed OID and stored in both Level and StatusRemain. A level
                            // of -3 is kept as read.
                            if (oSupply.Level < 0 && oSupply.Level != -3)
                            {
                                oSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", this._printerDevice);
                                oSupply.StatusRemain = oSupply.Level;
                            }

                            // A level above 100 with a MaxCapacity of zero or below is marked -3
                            // in both fields.
                            if (oSupply.Level > 100 && oSupply.MaxCapacity <= 0)
                            {
                                oSupply.Level = -3;
                                oSupply.StatusRemain = -3;
                            }
                            // A level above 100 with a MaxCapacity above 100 becomes a percentage.
                            // For example, Level 1500 and MaxCapacity 6000 give 0.25 * 100 = 25.
                            // Convert.ToInt32 rounds to the nearest whole number, and halves go to
                            // the even value.
                            if (oSupply.Level > 100 && oSupply.MaxCapacity > 100)
                            {
                                oSupply.StatusRemain = Convert.ToInt32(((double)oSupply.Level / (double)oSupply.MaxCapacity) * 100);
                            }
                            
                            // The -2 keeps this supply out of the MaxCapacity > 0 branch of the
                            // status calculation at the end of the method, unless a part-number
                            // match later overwrites MaxCapacity.
                            if (oSupply.Unit == 19) //piezas
                            {
                                oSupply.MaxCapacity = -2; //usado para calcular status.
                            }

                        }
                        catch 
                        {
                            // Values already read stay on the supply; only Level is overwritten.
                            oSupply.Level = -999; //status impossivel de ler
                        }
                    }
                }
                catch
                {
                    // Any failure while reading a row ends the walk, including a failure on the
                    // first get-next. Supplies already passed to AddSupply stay as they are.
                    break;
                }

                // An empty description also ends the walk, and that row is not added.
                if (oSupply.Description.Length == 0) break;
                
				Statistic.AddSupply(_printerDevice, oSupply);
            }

            // Second pass. Because the markers are tested in an else-if chain, only the first one
            // found is used, in this order: 'p/n', 'sn', 's/n:crum', 's/n', ', pn', 'reorder
            // number', then 'reorder numbers'. All of these tests ignore case.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                try
                {
                    #region Verifica PartNumber/SerialNumber do suprimento
                    
                    if (s.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // i marks the last space, so the part number is taken as the last word.
                        // count starts as the full length and is narrowed in each case below.
                        int i = s.Description.LastIndexOf(" ");
                        int count = s.Description.Length;

                        if (s.Description.IndexOf("(") == -1)
                        {
                            count = s.Description.Length - i;
                            string WhePartNumber = s.Description.Substring(i, count).Trim();
                            s.PartNumber = WhePartNumber; 
                            // Example: 'Black Toner, P/N 108R00672' gives PartNumber '108R00672'
                            // and Description 'Black Toner (108R00672)'. With no comma,
                            // Substring(0, -1) throws, and the catch below clears PartNumber while
                            // the description stays unchanged.
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                        else
                        {
                            if (s.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // When the text contains '110 v', the part number runs from 14
                                // characters before the last space up to the last '('. The
                                // continue then skips the part-number cleanup, the capacity lookup
                                // and the status calculation for this supply.
                                i = i - 14;
                                count = s.Description.LastIndexOf("(");

                                s.PartNumber = s.Description.Substring(i, count - i).Trim();
                                s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                // Otherwise the part number is the text from the last space up to
                                // the first '(', and it is extracted in the next block.
                                count = s.Description.IndexOf("(") - i;
                            }
                        }
                        // In the case with no '(', PartNumber has just been set, so this block
                        // mainly handles the case that has a '(' but no '110 v'.
                        if (s.PartNumber.Length == 0)
                        {
                            string WhePartNumber = s.Description.Substring(i, count).Trim();
                            s.PartNumber = WhePartNumber;
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                            // For these part numbers the "genuine xerox" prefix is kept; for
                            // others the text after it is used. IndexOf here ignores case, like
                            // the lowercase test.
                            if (s.Description.ToLower().IndexOf("108r00723") == -1
                            && s.Description.ToLower().IndexOf("108r00724") == -1
                            && s.Description.ToLower().IndexOf("108r00725") == -1
                            && s.Description.ToLower().IndexOf("108r00727") == -1
                            && s.Description.ToLower().IndexOf("108r00676") == -1
                            && s.Description.ToLower().IndexOf("109r00754") == -1
                            && s.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // Skips 'genuine xerox' plus one more character and keeps the
                                // rest. For example, 'Genuine Xerox Black Toner (108R00672)'
                                // becomes 'Black Toner (108R00672)'.
                                i = s.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length +1;
                                count = s.Description.Length - i;
                                s.Description = s.Description.Substring(i, count).Trim();
                            }
                        }
                    }
                    else if (s.Description.ToLower().IndexOf("sn") > -1 )
                    {
                        // The serial number is everything after the first 'sn', in any case and
                        // even inside a word. The description is everything before it, with ';'
                        // turned into spaces. For example, 'Drum;SN12345' gives SerialNumber
                        // '12345' and Description 'Drum '.
                        int i = s.Description.ToLower().IndexOf("sn");
                        s.SerialNumber = s.Description.Substring(i + 2);
                        s.Description = s.Description.Substring(0, i);
                        s.Description = s.Description.Replace(";", " ");
                    }
                    else if (s.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {

                        // Skips the 8-character marker plus one more character before taking the
                        // serial number.
                        int i = s.Description.ToLower().IndexOf("s/n:crum");
                        s.SerialNumber = s.Description.Substring(i + 9);
                        s.Description = s.Description.Substring(0, i);
                    }
                    else if (s.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        // In this branch the serial number keeps the 's/n' marker itself.
                        int i = s.Description.ToLower().IndexOf("s/n");
                        s.SerialNumber = s.Description.Substring(i);
                        s.Description = s.Description.Substring(0, i);
                    }
                    else if (s.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Parses like the 'p/n' case, except for text with a '(' but no '110 v'.
                        // There the part number is set directly and the description is left as it
                        // was.
                        int i = s.Description.LastIndexOf(" ");
                        int count = s.Description.Length;

                        if (s.Description.IndexOf("(") == -1)
                        {
                            count = s.Description.Length - i;
                            string WhePartNumber = s.Description.Substring(i, count).Trim();
                            s.PartNumber = WhePartNumber;
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                        else
                        {
                            if (s.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                i = i - 14;
                                count = s.Description.LastIndexOf("(");

                                s.PartNumber = s.Description.Substring(i, count - i).Trim();
                                s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                                continue ;
                            }
                            else
                            {
                                count = s.Description.IndexOf("(") - i;
                                s.PartNumber = s.Description.Substring(i, count).Trim();
                            }
                        }
                    }
                    else if (s.Description.ToLower().IndexOf("reorder number") > -1
                        && s.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word becomes the part number. The description is cut at its
                        // first comma, and the part number is appended in parentheses with no
                        // space before them.
                        s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" ")).Trim();
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) +"("+ s.PartNumber + ")";

                    }
                    else if (s.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With '(standard capacity)', the part number is the text between the last
                        // space and the last comma, with commas removed. Otherwise it is the text
                        // after the last comma. In both cases the description is then cut at its
                        // first comma.
                        if (s.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" "), s.Description.LastIndexOf(",") - s.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(",") + 1).Trim();
                        }

                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) +"("+ s.PartNumber + ")";
                    }
                }
                catch
                {
                    // Any parsing error discards the part number, for example a missing comma or
                    // '(' that makes Substring throw. Description changes already made are kept.
                    s.PartNumber = "";
                }
                // Removes any commas and semicolons left in the part number, so the lower-cased
                // switch below can match exact codes.
                s.PartNumber = s.PartNumber.Replace(",", "").Replace(";", "");

                #endregion

                #region PartNumber determina Capacidade do suprimento
                // Capacity is set from the part number only when one was found. Otherwise only the
                // model-name rule further down can set it.
                if (s.PartNumber.Length > 0)
                {
                    // For this model's toner cartridges, MaxCapacity stays at the value read from
                    // the device.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" 
                        && s.Type == SupplyType.TonerCartridge)
                    {
                        //devido a remanufatura de cartuchos, os mesmos não possuem mais identificação.
                        //nada pode ser feito de imediato.
                    }
                    else
                    {
                        // Maps known part numbers, ignoring case, to a fixed MaxCapacity. A match
                        // overrides both the value read from the device and the -2 set for unit
                        // 19. An unknown part number leaves MaxCapacity unchanged.
                        switch (s.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                s.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                s.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                s.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                s.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                //kit manutencao phaser 6280
                                s.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                //kit manutencao 6280
                                s.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                // kit manutencao e kit transferencia bleu 5550
                                s.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                // Kit Fusor color 550
                                s.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                // Kit transferencia belt color 550
                                s.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                s.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                s.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                s.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                s.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                s.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                s.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                s.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                s.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":
                                s.MaxCapacity = 600000;
                                break;
 
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // The model test is a substring match, so any model name containing
                    // 'workcentre 5020' qualifies. 'toner' is checked before 'drum'.
                    if (s.Description.ToLower().Contains("toner"))
                    {
                        s.MaxCapacity = 12000;
                    }
                    else if (s.Description.ToLower().Contains("drum"))
                    {
                        s.MaxCapacity = 22000;
                    }

                }
                #endregion

                #region Calculo Status do Suprimento
                // The computed percentage applies only when MaxCapacity is positive and the unit
                // is not SupplyUnit.One. A MaxCapacity of -2 from unit 19 therefore falls through
                // to the later branches.
                if (s.Unit != SupplyUnit.One && s.MaxCapacity > 0)
                {
                    //grava valor computado ( s.Level / s.MaxCapacity ) * 100
                    s.CalcStatusSupply();
                }
                else if (s.MaxCapacity == 0
                    && s.Level > 100
                    && s.Unit == SupplyUnit.Other)
                {
                    //desconhecido
                    s.StatusRemain = -3;
                    s.Level = -3;
                }
                else if (s.StatusRemain <= 0)
                {
                    //mantem valor lido
                    s.StatusRemain = s.Level;
                }
                #endregion
            }
        }

        /// <summary>
        /// Maps a colorant name to a fixed English colour word using case-insensitive substring
        /// tests. It returns the first match in this order: black, cyan, magenta, yellow, white,
        /// red, green, blue. A few other-language spellings are also accepted for black, cyan and
        /// yellow. Text containing two keywords, such as 'black/blue', returns the earlier one,
        /// 'Black'. Text matching none, such as 'Waste', returns 'NoApply'.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1
                || lexColorValue.ToLower().Contains("negro")
                || lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            if (lexColorValue.ToLower().IndexOf("cyan") > -1
                || lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            if (lexColorValue.ToLower().IndexOf("yellow") > -1
                || lexColorValue.ToLower().Contains("amarillo")
                || lexColorValue.ToLower().Contains("amarelo"))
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

            return "NoApply";
        }

        /// <summary>
        /// Edits the counters the base class produced, so base.LoadCountersList must run first to
        /// fill CountersList.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter c in _printerDevice.CountersList)
            {
                // General counters keep only Total; Mono and Color are zeroed.
                if (c.Type == CounterType.General)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }

                // BlackAndWhite counters take Total from a device-specific OID and copy it into
                // Mono. Color keeps the value the base class gave it.
                if (c.Type == CounterType.BlackAndWhite)
                {
                    c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
                    c.Mono = c.Total;
                }
            }
        }
    }
}
