/*
 * Builds one printer's supply list over SNMP in two passes. The first pass walks the supply
 * description column. For each supply it reads type, colorant, level, unit and capacity by the
 * supply's index and passes the supply to Statistic.AddSupply. The second pass goes over
 * _printerDevice.SuppliesList: it pulls part numbers or serials out of each description, sets a
 * capacity from a part-number table, then decides how StatusRemain and Level end up.
 * LoadCountersList takes the counters loaded by the base class and adjusts two counter types.
 * Every method reads and writes the device held in _printerDevice.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// The methods used to recover the data from the printer Xerox
    /// </summary>
    class XeroxPhaser7800DN : XeroxStatistics
    {
        #region [Constructor]
        /// <summary>
        /// Stores the device in _printerDevice, the field behind every SNMP call and every list
        /// this class reads or changes.
        /// </summary>
        public XeroxPhaser7800DN(PrinterDevice device)
        {
            _printerDevice = device;
        }
        #endregion

        #region [Method]


        /// <summary>
        /// Method to application get information of supply (toners and drums)
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Only this variable moves during the walk, because it is passed by ref to
            // GetNextResponse. The other prefixes stay fixed and get a supply index appended to
            // them.
            string oid = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string maxCapacityOid = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string levelOid = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string supplyTypeOid = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string supplyUnitOid = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // Unlike the other prefixes, this one is completed with the colorant index read from
            // the supply, not with the supply index.
            string colorantValueOid = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string colorantIndexOid = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // The loop ends in three ways: the walk leaves the description column, any exception
            // reaches the outer catch, or a description is empty.
            while (true)
            {
                // A new Supply is made on each pass and reaches Statistic.AddSupply only after all
                // of its reads have run.
                Supply _supply = new Supply();

                try
                {

                    // GetNextResponse leaves in oid the OID it answered for; the checks and the
                    // index below read that updated value.
                    _supply.Description = SnmpHelper.GetNextResponse(ref oid, _printerDevice).ToString();

                    // Once the returned OID no longer contains the description prefix, the walk
                    // has moved past the last supply, so the loop stops.
                    if (!oid.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;

                    if (_supply.Description != null)
                    {
                        //warkcentre/genuine
                        _supply.Description = _supply.Description.Replace("ç", "ç").Replace("‡" , "ç").Replace("Æ", "ã");

                        // The supply index is the last OID component. A returned OID ending in
                        // .6.1.3 gives 3, which is then appended to each per-supply prefix, for
                        // example levelOid + "3".
                        int indiceToner = Convert.ToInt32(oid.Substring(oid.LastIndexOf(".") + 1));

                        _supply.ClientControlID = indiceToner.ToString();

                        // Each lookup is a separate SNMP get. A failure in any of them goes to the
                        // outer catch, which ends the whole walk without adding this supply.
                        _supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(supplyTypeOid + indiceToner.ToString(), _printerDevice);
                        _supply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOid + indiceToner.ToString(), _printerDevice);
                        // The colorant is found in two steps: the supply's colorant index picks a
                        // row under colorantValueOid, and GetColorantValue reduces that text to
                        // one fixed color name or NoApply.
                        _supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(colorantValueOid + _supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        _supply.Level = SnmpHelper.GetResponseInt32(levelOid + indiceToner.ToString(), _printerDevice);
                        _supply.Unit = SnmpHelper.GetResponseInt32(supplyUnitOid + indiceToner.ToString(), _printerDevice);

                        // MaxCapacity is read last, because the level checks below compare it with
                        // Level.
                        _supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOid + indiceToner.ToString(), _printerDevice);
                        try
                        {
                            // A negative level other than -3 is replaced by one fixed device-wide
                            // value, and StatusRemain is set to the same number.
                            if (_supply.Level < 0 && _supply.Level != -3)
                            {
                                _supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                _supply.StatusRemain = _supply.Level;
                            }

                            // A level above 100 with no positive capacity can't become a
                            // percentage, so Level and StatusRemain both get -3.
                            if (_supply.Level > 100 && _supply.MaxCapacity <= 0)
                            {
                                _supply.Level = -3;
                                _supply.StatusRemain = -3;
                            }

                            // When both values are above 100, StatusRemain is the level as a
                            // percentage of capacity, rounded by Convert.ToInt32. For example,
                            // level 4500 of capacity 9000 gives 50.
                            if (_supply.Level > 100 && _supply.MaxCapacity > 100)
                            {
                                _supply.StatusRemain = Convert.ToInt32((((double)_supply.Level / (double)_supply.MaxCapacity) * 100.0));
                            }

                            // Unit 19 sets MaxCapacity to -2. The checks at the end of the method
                            // then skip CalcStatusSupply for this supply, because they require a
                            // unit other than 19.
                            if (_supply.Unit == 19)
                            {
                                _supply.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // Only this inner step failed, so the supply is still added, with
                            // level -999.
                            _supply.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any exception, including from the ToString calls above, ends the walk;
                    // supplies already added stay in the list.
                    break;
                }

                // An empty description also ends the walk.
                if (_supply.Description.Length == 0)
                    break;

                Statistic.AddSupply(_printerDevice, _supply);

            }

            // The second pass goes over every supply in _printerDevice.SuppliesList. The parsing
            // blocks form one if/else chain, so each description is handled only by the first
            // marker it contains, in this order: "p/n", "sn", "s/n:crum", "s/n", ", pn", "reorder
            // number", "reorder numbers".
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // An exception while parsing, such as Substring(0, -1) when the description has no
                // comma, is caught below. It empties PartNumber, and the description keeps
                // whatever was last assigned to it.
                try
                {
                    #region [PN - Part Number]
                    //Exemplo: P/N 113R00736, 110 V
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // inicioPN starts at the last space. Every description rebuild in this
                        // block cuts at the first comma and appends the part number in
                        // parentheses.
                        int inicioPN = supply.Description.LastIndexOf(" ");
                        int tamanhoPN = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            // With no "(", the part number is the last word. For example, "Toner,
                            // P/N ABC123" gives "ABC123", and the description becomes "Toner
                            // (ABC123)".
                            tamanhoPN = supply.Description.Length - inicioPN;

                            string stringPN = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                            supply.PartNumber = stringPN;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            // When there is a "(" and the text contains "110 v", the part number
                            // runs from 14 characters before the last space up to the last "(".
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                inicioPN = inicioPN - 14;
                                tamanhoPN = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(inicioPN, tamanhoPN - inicioPN).Trim(); //113r00736
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                            }

                            // After either path, tamanhoPN is the distance from inicioPN to the
                            // first "(" of the current description. It is used below only if no
                            // part number has been set yet.
                            tamanhoPN = supply.Description.IndexOf("(") - inicioPN;
                        }

                        // This is the fallback when the steps above left PartNumber empty: the
                        // text from inicioPN up to the first "(" becomes the part number.
                        if (supply.PartNumber.Length == 0)
                        {
                            string stringPN = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                            supply.PartNumber = stringPN;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            // If the description names none of the listed part numbers but
                            // contains the brand phrase tested here, it is cut to the text after
                            // that phrase. The + 1 below also skips the one character that follows
                            // the phrase.
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1
                                && supply.Description.ToLower().IndexOf("108r00724") == -1
                                && supply.Description.ToLower().IndexOf("108r00725") == -1
                                && supply.Description.ToLower().IndexOf("108r00727") == -1
                                && supply.Description.ToLower().IndexOf("108r00676") == -1
                                && supply.Description.ToLower().IndexOf("109r00754") == -1
                                && supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                inicioPN = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                tamanhoPN = supply.Description.Length - inicioPN;

                                supply.Description = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                            }
                        }
                    }
                    #endregion

                    #region [Serial]
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Any description containing "sn" takes this branch, ahead of the "s/n"
                        // forms. The serial is everything after those two letters, and the
                        // description is everything before them, with semicolons turned into
                        // spaces.
                        int inicioSerial = supply.Description.ToLower().IndexOf("sn");
                        supply.SerialNumber = supply.Description.Substring(inicioSerial + 2);
                        supply.Description = supply.Description.Substring(0, inicioSerial);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // "s/n:crum" has to be tested before plain "s/n", which it contains. The
                        // serial starts 9 characters in, past the 8-character marker and one more
                        // character.
                        int inicioSerial = supply.Description.ToLower().IndexOf("s/n:crum");
                        supply.SerialNumber = supply.Description.Substring(inicioSerial + 9);
                        supply.Description = supply.Description.Substring(0, inicioSerial);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        // Here the serial keeps the "s/n" marker itself, because the cut starts at
                        // the marker.
                        int inicioSerial = supply.Description.ToLower().IndexOf("s/n");
                        supply.SerialNumber = supply.Description.Substring(inicioSerial);
                        supply.Description = supply.Description.Substring(0, inicioSerial);
                    }
                    #endregion

                    #region [Workcentre 6400x Drum 108R675]
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // This is the same part-number parsing as the "p/n" block, without the
                        // brand-phrase trimming. It applies to descriptions that contain ", pn"
                        // but none of the earlier markers.
                        int inicioPN = supply.Description.LastIndexOf(" ");
                        int tamanhoPN = supply.Description.Length;
                        if (supply.Description.IndexOf("(") == -1)
                        {
                            tamanhoPN = supply.Description.Length - inicioPN;

                            string stringPN = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                            supply.PartNumber = stringPN;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                inicioPN = inicioPN - 14;
                                tamanhoPN = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(inicioPN, tamanhoPN - inicioPN).Trim(); //113r00736
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                            }
                            tamanhoPN = supply.Description.IndexOf("(") - inicioPN;
                        }

                        if (supply.PartNumber.Length == 0)
                        {
                            string stringPN = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                            supply.PartNumber = stringPN;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                    }
                    #endregion

                    #region [PN - Part Number]
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // A single reorder number is the last word. The rebuilt description has no
                        // space before "(", unlike the blocks above.
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim(); //113r00712

                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With "(standard capacity)", the part number is the text between the last
                        // space and the last comma. That comma must come after the last space;
                        // otherwise Substring throws and the catch empties PartNumber.
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Otherwise the part number is everything from the last comma with ",
                            // Reorder Numbers " removed. This Replace is case-sensitive, while the
                            // ToLower tests that chose the branch are not.
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",")).Replace(", Reorder Numbers ", "");

                            //corrção deste marcador para imprimir o partnumber correto.
                            if (supply.Type == SupplyType.REIMAGER_KIT && supply.ColorantValue == "Black")
                            {
                                // For black reimager kits, the part number is instead the text
                                // after the last "Numbers ".
                                supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf("Numbers")).Replace("Numbers ", "");
                            }
                        }

                        supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    #endregion
                }
                catch
                {
                    // A failed parse empties the part number, so this supply skips the capacity
                    // table and can only reach the model check below.
                    supply.PartNumber = "";
                }

                // This runs for every supply, including after the catch, so part numbers from any
                // branch lose commas and semicolons before the capacity lookup.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

                // A non-empty part number selects a fixed capacity from the table. An empty one
                // leads only to the model check further down.
                if (supply.PartNumber.Length > 0)
                {

                    // On the one model named in this test, reimager kits skip the table and keep
                    // the capacity read from the device.
                    if (!(_printerDevice.Model.ToLower() == "workcentre 6400x" && supply.Type == SupplyType.REIMAGER_KIT))
                    {
                        // Matching uses the lowercased part number, so "108R00672" matches its
                        // case and gets 6000. Stacked case labels share one capacity.
                        switch (supply.PartNumber.ToLower())
                        {
                            //toners - ---------------------mono------------------------------------
                            case "108r00668": //mono standard 3k
                            case "108r00669": //mono standard 3k
                            case "108r00670": //mono standard 3k
                            case "108r00671": //mono standard 3k
                                supply.MaxCapacity = 3000;
                                break;
                            case "108r00672": //mono high 6k
                                supply.MaxCapacity = 6000;
                                break;

                            //fuser-------------------------------------------------------------
                            case "108r00688": //mono 1k
                                supply.MaxCapacity = 1000;
                                break;

                            //toners - ---------------------color------------------------------------
                            
                            case "108r00723": //color standard 3.4k0
                            case "108r00724": //color standard 3.4k0
                            case "108r00725": //color standard 3.4k0
                            case "108r00727": //color standard 3.4k0
                                supply.MaxCapacity = 3400;
                                break;
                            case "113r00711": //color low 10k
                            case "108r00796": //color low 10k
                            case "108r00675":
                                supply.MaxCapacity = 10000;
                                break;
                            case "113r00712": //color standard 19k
                                supply.MaxCapacity = 19000;
                                break;


                            //drum wc 7425/7428/7435
                            case "108r00717": // drums wc7425/wc7428/wc7435
                            case "108r00718": // drums wc7425/wc7435
                                supply.MaxCapacity = 200000;
                                break;

                            //wc5020
                            case "006r01275":
                                supply.MaxCapacity = 20000;
                                break;

                            //wc5020 high capacity toner
                            case "106r01294":
                                supply.MaxCapacity = 35000;
                                break;

                            // wc 7970 high Yield
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                supply.MaxCapacity = 14000;
                                break;

                            // wc7970 drum and extra high yield black toner
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                supply.MaxCapacity = 30000;
                                break;

                            //wc7970 standard
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                supply.MaxCapacity = 12000;
                                break;

                            //wc7970 high yield color
                            case "106r01221":
                                supply.MaxCapacity = 18000;
                                break;

                            //Workcentre 7120, loose developers
                            case "115r00055":
                            case "115r00056":
                                supply.MaxCapacity = 100000;
                                break;

                            //versant 2100 press magenta toner
                            case "115r00059":
                                supply.MaxCapacity = 150000;
                                break;

                            //wc7655 toners
                            case "106r01368":
                                supply.MaxCapacity = 22000;
                                break;

                            //wc7655 Transfer unit
                            case "108r00815":
                            case "108r00816":
                                supply.MaxCapacity = 120000;
                                break;
                            //wc7556 developers
                            case "604k62200":
                            case "604k62210":
                                supply.MaxCapacity = 600000;
                                break;

                            // Part numbers not in the table keep the MaxCapacity read over SNMP.
                            default:
                                break;
                        }
                    }
                }
                //workre 5020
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


                #region [Validações]
                //para suprimentos com a unidade sendo v4/7 == contador de paginas e nivel acima de 100
                if (supply.Unit != 19 && supply.MaxCapacity > 0)
                {
                    // Runs only when the unit is not 19 and the capacity is positive, which
                    // includes capacities set from the table above.
                    supply.CalcStatusSupply();

                    if (supply.Type == SupplyType.REIMAGER_KIT)
                    {
                        // Reimager kits get MaxCapacity -2 only after CalcStatusSupply has run for
                        // them.
                        supply.MaxCapacity = -2;
                    }
                }
                else if (supply.MaxCapacity == 0 && supply.Level > 100 && supply.Unit == 7)
                {
                    // With no capacity, a level above 100 and unit 7, Level and StatusRemain both
                    // become -3.
                    supply.StatusRemain = -3;
                    supply.Level = -3;
                }
                //para suprimentos com a unidade sendo percent e nivel == 0 ou MaxCapacity == -999999
                else if (supply.StatusRemain <= 0)
                {
                    // In every other case where StatusRemain is zero or below, including unit 19
                    // supplies, StatusRemain takes the value of Level.
                    supply.StatusRemain = supply.Level;
                }
                #endregion
            }
        }

        /// <summary>
        /// Maps colorant text to a fixed English name by case-insensitive substring matching. The
        /// first match wins, in the order black, cyan, magenta, yellow, white, red, green, blue,
        /// and some non-English words count as black, cyan or yellow, so "Amarillo" gives "Yellow".
        /// Text matching none of these returns "NoApply".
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
            else
            {
                return "NoApply";
            }
        }

        /// <summary>
        /// Methdo to application get information of counter (page counter)
        /// </summary>
        public override void LoadCountersList()
        {
            // The base counters must be loaded first; the loop then edits the counters now in
            // _printerDevice.CountersList.
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                // Total-page counters have their Mono and Color fields set to 0.
                if (counter.Type == CounterType.PRINT_TOTAL_PAGE)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                // Counters of this type are re-typed as drum-unit counters rather than removed.
                if (counter.Type == CounterType.PRINT_TOTAL_PAGE_EXTRA_RESOLUTION_BW)
                    counter.Type = CounterType.PRINT_TOTAL_PAGE_DRUM_UNIT;
            }
        }

        #endregion
    }
}
