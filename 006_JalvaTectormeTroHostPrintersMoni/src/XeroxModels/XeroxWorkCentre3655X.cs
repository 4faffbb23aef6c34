/*
 * Builds a device's counters and supplies by polling it over SNMP and rewriting what it returns.
 * LoadCountersList extends the base counters: it zeroes the mono and color parts of black-page
 * print counters and adds one counter read from a vendor OID. LoadSuppliesList walks the supply
 * description column with get-next and reads each row's type, colorant, level, unit and capacity
 * by the same index. A second pass over the device's supply list parses part and serial numbers
 * out of the descriptions, fills capacity from a part-number table and settles the
 * remaining-status value. A last step looks up five supplies by keyword and overwrites their
 * description, part number and serial number from fixed table rows through LoadSupplyProperties.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre3655X : XeroxStatistics
    {
        public XeroxWorkCentre3655X(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Runs the base counter load first so the list already holds the counters this override
        /// adjusts and extends.
        /// </summary>
        public override void LoadCountersList()
        {

            base.LoadCountersList();

            // Every counter of type CMJM_Print_BlackPages keeps its other values but has its Mono
            // and Color parts reset to 0.
            foreach (var c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.CMJM_Print_BlackPages)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }
            }

            // The CMJM_P total is a single integer read from a vendor OID and stored with the
            // device through Statistic.AddCounter.
            Counter contByte = new Counter(CounterType.CMJM_P);
            contByte.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, contByte);

        }

        /// <summary>
        /// Both loops work on _printerDevice.SuppliesList: the first adds supplies from the device,
        /// and the second rewrites every supply in the list, including any added before this call.
        /// The last block searches the rewritten descriptions.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The description OID has no trailing dot because it is the starting point of a
            // get-next walk; the others end in a dot so that a row index can be appended.
            string oidSupplyDescription = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string oidSupplyMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidSupplyLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidSupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // The loop ends in one of three ways: the walk leaves the description column, the
            // outer try throws, or a row has an empty description.
            while (true)
            {

                Supply supplyAux = new Supply();

                try
                {
                    // GetNextResponse takes the OID by ref, so after the call oidSupplyDescription
                    // holds the OID of the row just returned, and the next pass continues from
                    // there.
                    supplyAux.Description = SnmpHelper.GetNextResponse(ref oidSupplyDescription, _printerDevice).ToString();

                    // Once the returned OID no longer contains the description column prefix, the
                    // walk has moved into another column and the loop stops.
                    if (!oidSupplyDescription.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    {
                        break;
                    }

                    if (supplyAux.Description != null)
                    {
                        // Replaces the characters "?", "‡" and "Æ" in the description with "ç" and
                        // "ã".
                        supplyAux.Description = supplyAux.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the last dot-separated segment of the returned OID. For
                        // example, an OID ending in ".6.1.3" gives index 3, which is appended to
                        // each per-row OID below.
                        int _privateIndex = Convert.ToInt32(oidSupplyDescription.Substring(oidSupplyDescription.LastIndexOf(".") + 1));
                        supplyAux.ClientControlID = _privateIndex.ToString();

                        supplyAux.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidType + _privateIndex.ToString(), _printerDevice);
                        supplyAux.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + _privateIndex.ToString(), _printerDevice);
                        // The colorant name is read from the colorant table at the row's colorant
                        // index, not at the supply index, and GetColorantValue then reduces it to
                        // a colour name.
                        supplyAux.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(oidColorantValue + supplyAux.ColorantIndex.ToString(), _printerDevice).ToString());

                        supplyAux.Level = SnmpHelper.GetResponseInt32(oidSupplyLevel + _privateIndex.ToString(), _printerDevice);
                        supplyAux.Unit = SnmpHelper.GetResponseInt32(oidSupplyUnit + _privateIndex.ToString(), _printerDevice);
                        supplyAux.MaxCapacity = SnmpHelper.GetResponseInt32(oidSupplyMaxCapacity + _privateIndex.ToString(), _printerDevice);

                        try
                        {
                            // These adjustments run in order, and each sees the result of the one
                            // before. A negative level other than -3 is replaced by the value of a
                            // vendor OID, and that value also becomes StatusRemain.
                            if (supplyAux.Level < 0 && supplyAux.Level != -3)
                            {
                                supplyAux.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supplyAux.StatusRemain = supplyAux.Level;
                            }
                            // A level above 100 with no positive capacity is set to -3 in both
                            // Level and StatusRemain.
                            if (supplyAux.Level > 100 && supplyAux.MaxCapacity <= 0)
                            {
                                supplyAux.Level = -3;
                                supplyAux.StatusRemain = -3;
                            }
                            // A level and a capacity both above 100 become a percentage: level
                            // 2500 of capacity 10000 gives StatusRemain 25, and MaxCapacity is
                            // then set to -2.
                            if (supplyAux.Level > 100 && supplyAux.MaxCapacity > 100)
                            {
                                supplyAux.StatusRemain = Convert.ToInt32((((double)supplyAux.Level / (double)supplyAux.MaxCapacity) * 100));
                                supplyAux.MaxCapacity = -2;
                            }
                            // Unit code 19 always ends with MaxCapacity -2, whatever the earlier
                            // steps set.
                            if (supplyAux.Unit == 19)
                            {
                                supplyAux.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // A failure during the adjustments still adds the supply to the list,
                            // with Level set to -999.
                            supplyAux.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any exception while reading a row ends the whole walk, including ToString on
                    // a null response. Supplies already added stay in the list.
                    break;
                }
                // A row with an empty description ends the walk and is not added.
                if (supplyAux.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supplyAux);
            }

            // Each supply's description is tested against the patterns below in order, lowercased,
            // and the first match decides how the part or serial number is cut out. Any exception
            // inside the try sets PartNumber to empty.
            foreach (Supply _s in _printerDevice.SuppliesList)
            {
                try
                {
                    // For a description with "p/n", the part number is normally the last word. For
                    // example, "Toner, P/N 12345" has no "(", so PartNumber becomes "12345" and
                    // Description becomes "Toner (12345)": the text before the first comma, then
                    // the part number in parentheses.
                    if (_s.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int _start = _s.Description.LastIndexOf(" ");
                        int _length = _s.Description.Length;

                        if (_s.Description.IndexOf("(") == -1)
                        {
                            _length = _s.Description.Length - _start;
                            string _part = _s.Description.Substring(_start, _length).Trim();
                            _s.PartNumber = _part;
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";
                        }
                        else if (_s.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            // For descriptions with "110 V", the part number is assumed to start
                            // 14 characters before the last space and end at the last "(".
                            _start = _start - 14;
                            _length = _s.Description.LastIndexOf("(");
                            _s.PartNumber = _s.Description.Substring(_start, _length - _start).Trim();
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";
                        }
                        else
                        {
                            // With a "(" and no "110 v", this only measures the span from the last
                            // space up to the first "("; the block below cuts the part number from
                            // it.
                            _length = _s.Description.IndexOf("(") - _start;
                        }

                        // Runs when no part number has been set yet. It cuts the span measured
                        // above and rebuilds the description the same way as the branches above.
                        if (_s.PartNumber.Length == 0)
                        {
                            string _part = _s.Description.Substring(_start, _length).Trim();
                            _s.PartNumber = _part;
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";

                            // For these part numbers the "genuine xerox" prefix is kept; for
                            // others the text after it becomes the description. The search
                            // ignores case.
                            if (_s.Description.ToLower().IndexOf("108r00723") == -1 &&
                            _s.Description.ToLower().IndexOf("108r00724") == -1 &&
                            _s.Description.ToLower().IndexOf("108r00725") == -1 &&
                            _s.Description.ToLower().IndexOf("108r00727") == -1 &&
                            _s.Description.ToLower().IndexOf("108r00676") == -1 &&
                            _s.Description.ToLower().IndexOf("109r00754") == -1 &&
                            _s.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // Skips the phrase and one more character, so the description
                                // becomes the trimmed text after it.
                                _start = _s.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                _length = _s.Description.Length - _start;
                                _s.Description = _s.Description.Substring(_start, _length).Trim();
                            }
                        }
                    }
                    else if (_s.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Any description containing "sn" anywhere, in any case, takes this
                        // branch, so the "s/n:crum" and "s/n" branches below only see descriptions
                        // without "sn". The text after "sn" becomes the serial number, and the
                        // text before it becomes the description with semicolons turned into
                        // spaces.
                        int _pos = _s.Description.ToLower().IndexOf("sn");
                        _s.SerialNumber = _s.Description.Substring(_pos + 2);
                        _s.Description = _s.Description.Substring(0, _pos);
                        _s.Description = _s.Description.Replace(";", " ");
                    }
                    else if (_s.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int _pos = _s.Description.ToLower().IndexOf("s/n:crum");
                        // Skips the eight characters of "s/n:crum" and one more. For example,
                        // "Drum S/N:CRUM-0001" gives serial number "0001" and description "Drum ".
                        _s.SerialNumber = _s.Description.Substring(_pos + 9);
                        _s.Description = _s.Description.Substring(0, _pos);
                    }
                    else if (_s.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int _pos = _s.Description.ToLower().IndexOf("s/n");
                        // Here the serial number keeps the "S/N" text itself, because it starts at
                        // the match.
                        _s.SerialNumber = _s.Description.Substring(_pos);
                        _s.Description = _s.Description.Substring(0, _pos);
                    }
                    else if (_s.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Parses the same way as the "p/n" branch, except that with a "(" and no
                        // "110 v" the part number is cut directly, from the last space to the
                        // first "(".
                        int _start = _s.Description.LastIndexOf(" ");
                        int _length = _s.Description.Length;

                        if (_s.Description.IndexOf("(") == -1)
                        {
                            _length = _s.Description.Length - _start;
                            string _part = _s.Description.Substring(_start, _length).Trim();
                            _s.PartNumber = _part;
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";
                        }
                        else if (_s.Description.ToLower().IndexOf("110 v") > -1)
                        {
                            _start = _start - 14;
                            _length = _s.Description.LastIndexOf("(");
                            _s.PartNumber = _s.Description.Substring(_start, _length - _start).Trim();
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";
                        }
                        else
                        {
                            _length = _s.Description.IndexOf("(") - _start;
                            _s.PartNumber = _s.Description.Substring(_start, _length).Trim();
                            _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + " (" + _s.PartNumber + ")";
                        }
                    }
                    else if (_s.Description.ToLower().IndexOf("reorder number") > -1 && _s.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // A single "reorder number" takes the trimmed last word as the part
                        // number, and the rebuilt description has no space before "(": "Drum,
                        // Reorder Number 12345" becomes "Drum(12345)".
                        _s.PartNumber = _s.Description.Substring(_s.Description.LastIndexOf(" ")).Trim();
                        _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + "(" + _s.PartNumber + ")";
                    }
                    else if (_s.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        if (_s.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            // Under "(standard capacity)", the part number is the word between the
                            // last space and the last comma, with commas stripped.
                            _s.PartNumber = _s.Description.Substring(_s.Description.LastIndexOf(" "), _s.Description.LastIndexOf(",") - _s.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            // Keeps the trimmed text after the last comma.
                            _s.PartNumber = _s.Description.Substring(_s.Description.LastIndexOf(",") + 1).Trim();
                        }
                        // Rebuilds the description as the text before the first comma, followed by
                        // the part number in parentheses with no space.
                        _s.Description = _s.Description.Substring(0, _s.Description.IndexOf(",")) + "(" + _s.PartNumber + ")";
                    }
                }
                catch
                {
                    // On any parsing exception the part number is cleared, so the part-number
                    // capacity table below is skipped for that supply, even if its description was
                    // already partly rewritten.
                    _s.PartNumber = "";
                }
                // Commas and semicolons are removed before the table lookup.
                _s.PartNumber = _s.PartNumber.Replace(",", "").Replace(";", "");

                if (_s.PartNumber.Length > 0)
                {
                    // Ink cartridges on the one model named in this test keep the capacity the
                    // device reported; every other supply with a part number goes through the
                    // table.
                    if (!((_printerDevice.Model.ToLower() == "workcentre 6400x" && _s.Type == SupplyType.InkCartridge)))
                    {
                        // The lookup ignores case, and a part number that is not listed leaves
                        // MaxCapacity unchanged.
                        switch (_s.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                _s.MaxCapacity = 3000;
                                break;

                            case "108r00672":
                                _s.MaxCapacity = 6000;
                                break;

                            case "108r00688":
                                _s.MaxCapacity = 1000;
                                break;

                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                _s.MaxCapacity = 3400;
                                break;

                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                _s.MaxCapacity = 10000;
                                break;

                            case "113r00712":
                                _s.MaxCapacity = 19000;
                                break;

                            case "108r00717":
                            case "108r00718":
                                _s.MaxCapacity = 200000;
                                break;

                            case "006r01275":
                                _s.MaxCapacity = 20000;
                                break;

                            case "106r01294":
                                _s.MaxCapacity = 35000;
                                break;

                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                _s.MaxCapacity = 14000;
                                break;

                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                _s.MaxCapacity = 30000;
                                break;

                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                _s.MaxCapacity = 12000;
                                break;

                            case "106r01221":
                                _s.MaxCapacity = 18000;
                                break;

                            case "115r00055":
                            case "115r00056":
                                _s.MaxCapacity = 100000;
                                break;

                            case "115r00059":
                                _s.MaxCapacity = 150000;
                                break;

                            case "106r01368":
                                _s.MaxCapacity = 22000;
                                break;

                            case "108r00815":
                            case "108r00816":
                                _s.MaxCapacity = 120000;
                                break;

                            case "604k62200":
                            case "604k62210":
                                _s.MaxCapacity = 600000;
                                break;
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // Only supplies with no part number reach this model fallback. Descriptions
                    // mentioning toner get 12000 and those mentioning drum get 22000, with toner
                    // tested first.
                    if (_s.Description.ToLower().Contains("toner"))
                    {
                        _s.MaxCapacity = 12000;
                    }
                    else if (_s.Description.ToLower().Contains("drum"))
                    {
                        _s.MaxCapacity = 22000;
                    }
                }

                // CalcStatusSupply runs only when the unit is not 19 and a positive capacity is
                // known; otherwise the next two cases set StatusRemain directly.
                if (_s.Unit != 19 && _s.MaxCapacity > 0)
                {
                    _s.CalcStatusSupply();
                }
                else if (_s.MaxCapacity == 0 && _s.Level > 100 && _s.Unit == 7)
                {
                    // A zero capacity with a level above 100 in unit code 7 sets both values to
                    // -3.
                    _s.StatusRemain = -3;
                    _s.Level = -3;
                }
                else if (_s.StatusRemain <= 0)
                {
                    // If none of the cases above applied, a non-positive StatusRemain takes the
                    // raw level.
                    _s.StatusRemain = _s.Level;
                }
            }

            // Find returns the first supply whose rewritten description contains the keyword, or
            // null, which LoadSupplyProperties ignores. The response always comes from a fixed
            // description row, not from that supply's own index.
            Supply Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("black"));
            string response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            // The same keyword-and-row pairing repeats for drum, fuser, bias and maintenance,
            // using rows 2 to 5.
            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("drum"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("fuser"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("bias"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);

            Supply = _printerDevice.SuppliesList.Find(x => x.Description.ToLower().Contains("maintenance"));
            response = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            LoadSupplyProperties(Supply, response);
        }

        /// <summary>
        /// Tests the lowercased colorant name against English, Spanish and Portuguese colour words
        /// in a fixed order and returns the English name of the first match. A name containing both
        /// "black" and "blue" gives "Black", and a name with no match gives "NoApply".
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
                // "red" matches as a substring anywhere in the name and is tested only after all
                // the colours above have failed.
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
        /// Splits the response on commas: the first piece becomes the description, and the second
        /// holds the part number before an optional ";" and the serial number after it. For
        /// example, "Toner Cartridge, PN 12345;SN 678" gives description "Toner Cartridge", part
        /// number "12345" and serial number "678".
        /// </summary>
        private void LoadSupplyProperties(Supply sup, string str)
        {
            if (sup == null)
            {
                return;
            }
            string[] array = str.Split(',');
            sup.Description = array[0];
            sup.PartNumber = array[1].Split(';')[0].Replace("PN", string.Empty).Trim();
            if (array[1].IndexOf(';') > -1)
            {
                sup.SerialNumber = array[1].Split(';')[1].Replace("SN", string.Empty).Trim();
            }

            // The lowercase check finds "reorder number" in any case, but the removal below strips
            // only the exact text "Reorder Number".
            if (sup.PartNumber.ToLower().Contains("reorder number"))
            {
                sup.PartNumber = array[1].Split(';')[0].Replace("Reorder Number", string.Empty).Trim();
            }
            // A reported "unknown" serial number or part number, in any case, is stored as empty.
            if (sup.SerialNumber.ToLower().Equals("unknown"))
            {
                sup.SerialNumber = string.Empty;
            }
            if (sup.PartNumber.ToLower().Equals("unknown"))
            {
                sup.PartNumber = string.Empty;
            }            
        }
    }
}
