/*
 * Collects supply and counter data for one Xerox device over SNMP and normalises it.
 * LoadSuppliesList works in two passes. The first walks the description column with
 * GetNextResponse, uses the last OID component as the row index for the type, colorant, level,
 * unit and capacity reads, and hands each supply to Statistic.AddSupply. The second goes through
 * _printerDevice.SuppliesList, splits part or serial numbers out of the descriptions, fills
 * MaxCapacity from a part-number table and sets the remaining status. GetColorantValue turns
 * colorant text into a fixed colour name during the first pass, and every method works on the
 * device held in the inherited _printerDevice field.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxDocuColor252 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which every SNMP call in this
        /// class uses as its target.
        /// </summary>
        public XeroxDocuColor252(PrinterDevice device) { _printerDevice = device; }

        /// <summary>
        /// Makes a single GET on one fixed OID and returns its value as text; there is no walk, so
        /// only that one table entry is reported.
        /// </summary>
        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.9.2.1.11.1.1", _printerDevice).ToString();

        }

        public override void LoadSuppliesList()
        {
            // The description OID has no trailing dot because it is the walk's moving position and
            // is rewritten by reference on each call; the other prefixes end in a dot so that the
            // row index can be appended to them.
            string _oidDescriptionInitial = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string _oidLevelMaxInitial = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string _oidCurrentLevelInitial = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string _oidTypeInitial = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string _oidUnitInitial = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string _oidColorantValueInitial = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string _oidColorantIndexInitial = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // The loop ends only through a break: when the walk leaves the description subtree,
            // when any read in the try block throws, or when a description comes back empty.
            while (true)
            {
                Supply s = new Supply();
                try
                {
                    // GetNextResponse replaces _oidDescriptionInitial with the OID it actually
                    // answered for, so each pass moves one row forward.
                    s.Description = SnmpHelper.GetNextResponse(ref _oidDescriptionInitial, _printerDevice).ToString();

                    // The returned OID is tested with Contains, so a walk that has stepped into
                    // the next column stops here before anything is added.
                    if (!_oidDescriptionInitial.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;

                    if (s.Description != null)
                    {
                        //Correção de "?"
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The last OID component is the supply's row index. For example, an answer
                        // from .1.3.6.1.2.1.43.11.1.1.6.1.3 gives 3, and the level is then read
                        // from .1.3.6.1.2.1.43.11.1.1.9.1.3.
                        int intLocalationID = System.Convert.ToInt32(_oidDescriptionInitial.Substring(_oidDescriptionInitial.LastIndexOf(".") + 1));
                        s.ClientControlID = intLocalationID.ToString();

                        s.Type = (SupplyType)SnmpHelper.GetResponseInt32(_oidTypeInitial + intLocalationID.ToString(), _printerDevice);
                        s.ColorantIndex = SnmpHelper.GetResponseInt32(_oidColorantIndexInitial + intLocalationID.ToString(), _printerDevice);
                        // The colorant text is looked up by the ColorantIndex read just before,
                        // not by the row index, so these two reads must stay in this order.
                        s.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(_oidColorantValueInitial + s.ColorantIndex.ToString(), _printerDevice).ToString());
                        s.Level = SnmpHelper.GetResponseInt32(_oidCurrentLevelInitial + intLocalationID.ToString(), _printerDevice);
                        s.Unit = SnmpHelper.GetResponseInt32(_oidUnitInitial + intLocalationID.ToString(), _printerDevice);
                        s.MaxCapacity = SnmpHelper.GetResponseInt32(_oidLevelMaxInitial + intLocalationID.ToString(), _printerDevice);
                        try
                        {
                            // A negative level other than -3 is replaced by a value from a second,
                            // device-specific OID, and StatusRemain takes the same value.
                            if (s.Level < 0 && s.Level != -3)
                            {
                                s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                s.StatusRemain = s.Level;

                            }

                            // A level above 100 with no positive maximum cannot be turned into a
                            // percentage, so both fields are set to -3.
                            if (s.Level > 100 && s.MaxCapacity <= 0)
                            {

                                s.Level = -3;
                                s.StatusRemain = -3;
                            }

                            // Converts an absolute level to a percentage. For example, Level 1500
                            // with MaxCapacity 3000 gives 0.5 * 100 = 50.
                            if (s.Level > 100 && s.MaxCapacity > 100)
                            {
                                s.StatusRemain = System.Convert.ToInt32((s.Level / (double)s.MaxCapacity) * 100);
                            }
                            // These overrides run after the percentage step, so they change only
                            // MaxCapacity and leave the StatusRemain already computed. A toner can
                            // get a positive MaxCapacity again from the part-number table in the
                            // second pass.
                            if (s.Unit == 19)
                            {
                                s.MaxCapacity = -2;
                            }
                            if (s.Type == SupplyType.Toner)
                            {
                                s.MaxCapacity = -2;
                            }


                        }
                        catch
                        {
                            // A failure while adjusting keeps the supply but marks its level with
                            // -999; the supply is still added.
                            s.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Any failed read during the walk, including the GetNextResponse itself, ends
                    // the walk; supplies added before it remain.
                    break;
                }
                if (s.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, s);
            }

            // The description is tested against markers in a fixed order, and the first match
            // decides how a part or serial number is split out. Any exception in that step is
            // caught below and leaves PartNumber empty.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                try
                {
                    if (s.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // iniIndex is the last space. Without a "(", the part number is everything
                        // after it: "Black Toner, P/N 006R01275" gives PartNumber "006R01275" and
                        // Description "Black Toner (006R01275)".
                        int iniIndex = s.Description.LastIndexOf(" ");
                        int iniLent = s.Description.Length;
                        if (s.Description.IndexOf("(") == -1)
                        {
                            iniLent = s.Description.Length - iniIndex;
                            string PartNumber = s.Description.Substring(iniIndex, iniLent).Trim();
                            s.PartNumber = PartNumber;
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                        else
                        {
                            if (s.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // With "110 v", the part number runs from 14 characters before the
                                // last space up to the last "(".
                                iniIndex -= 14;
                                iniLent = s.Description.LastIndexOf("(");
                                s.PartNumber = s.Description.Substring(iniIndex, iniLent - iniIndex).Trim();
                                s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                                // This moves on to the next supply and skips the capacity and
                                // status step for this one.
                                continue;
                            }
                            // Otherwise the part number will be the text from the last space to
                            // the first "(", taken below only if PartNumber is still empty.
                            iniLent = s.Description.IndexOf("(") - iniIndex;
                        }
                        if (s.PartNumber.Length == 0)
                        {
                            string PartNumber = s.Description.Substring(iniIndex, iniLent).Trim();
                            s.PartNumber = PartNumber;
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                            // When the description names none of the listed part numbers but
                            // contains "genuine xerox", it is cut to the text starting one
                            // character after that phrase. For example, "Genuine Xerox Fuser
                            // (ABC)" gives 0 + 13 + 1 = 14 and becomes "Fuser (ABC)".
                            if (s.Description.ToLower().IndexOf("108r00723") == -1 &&
                                s.Description.ToLower().IndexOf("108r00724") == -1 &&
                                s.Description.ToLower().IndexOf("108r00725") == -1 &&
                                s.Description.ToLower().IndexOf("108r00727") == -1 &&
                                s.Description.ToLower().IndexOf("108r00676") == -1 &&
                                s.Description.ToLower().IndexOf("109r00754") == -1 &&
                                s.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                // The search ignores case.
                                iniIndex = s.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                iniLent = s.Description.Length - iniIndex;
                                s.Description = s.Description.Substring(iniIndex, iniLent).Trim();
                            }
                        }
                    }
                    else if (s.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // Everything after "sn" becomes SerialNumber and everything before it the
                        // Description, with semicolons turned into spaces.
                        int iniIndex = s.Description.ToLower().IndexOf("sn");
                        s.SerialNumber = s.Description.Substring(iniIndex + 2);
                        s.Description = s.Description.Substring(0, iniIndex);
                        s.Description = s.Description.Replace(";", " ");
                    }
                    else if (s.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // This branch must come before the plain "s/n" branch, which would also
                        // match. The serial starts 9 characters after the marker's start, one past
                        // its end, so "Toner S/N:CRUM-123" gives SerialNumber "123" and
                        // Description "Toner ".
                        int iniIndex = s.Description.ToLower().IndexOf("s/n:crum");
                        s.SerialNumber = s.Description.Substring(iniIndex + 9);
                        s.Description = s.Description.Substring(0, iniIndex);
                    }
                    else if (s.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int iniIndex = s.Description.ToLower().IndexOf("s/n");
                        // The substring starts at the marker, so SerialNumber keeps the "s/n" text
                        // itself.
                        s.SerialNumber = s.Description.Substring(iniIndex);
                        s.Description = s.Description.Substring(0, iniIndex);
                    }
                    else if (s.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // This uses the same split as the "p/n" branch, except that when a "(" is
                        // present the part number is taken at once rather than only when
                        // PartNumber is empty.
                        int iniIndex = s.Description.LastIndexOf(" ");
                        int iniLent = s.Description.Length;
                        if (s.Description.IndexOf("(") == -1)
                        {
                            iniLent = s.Description.Length - iniIndex;
                            string PartNumber = s.Description.Substring(iniIndex, iniLent).Trim();
                            s.PartNumber = PartNumber;
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                        else
                        {
                            if (s.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                iniIndex -= 14;
                                iniLent = s.Description.LastIndexOf("(");
                                s.PartNumber = s.Description.Substring(iniIndex, iniLent - iniIndex).Trim();
                                s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                                // Like the "p/n" branch, this moves on to the next supply and
                                // skips the capacity and status step for this one.
                                continue;
                            }
                            // The part number is the text between the last space and "(".
                            iniLent = s.Description.IndexOf("(") - iniIndex;
                            s.PartNumber = s.Description.Substring(iniIndex, iniLent).Trim();
                            s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + " (" + s.PartNumber + ")";
                        }
                    }
                    else if (s.Description.ToLower().IndexOf("reorder number") > -1 && s.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // Description: Xerox Phaser 5400 Cartridge, Reorder Number 10x106R00680
                        s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" ")).Trim();
                        // With the sample description this gives PartNumber "10x106R00680" and
                        // Description "Xerox Phaser 5400 Cartridge(10x106R00680)", with no space
                        // before "(" unlike the other branches.
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + "(" + s.PartNumber + ")";
                    }
                    else if (s.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // "(Standard Capacity)" descriptions take the text between the last space
                        // and the last comma. The others take everything after the last comma, so
                        // "…, Reorder Numbers 5x,098S89845" gives "098S89845".
                        if (s.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(" "), s.Description.LastIndexOf(",") - s.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            s.PartNumber = s.Description.Substring(s.Description.LastIndexOf(",") + 1).Trim();
                        }
                        //Description: Xerox DocuTech 8100 Copier Charge Brush with Foil Backing (Standard Capacity), Reorder Numbers 5x,098S89845 and 1x,043E49380
                        s.Description = s.Description.Substring(0, s.Description.IndexOf(",")) + "(" + s.PartNumber + ")";
                    }


                }
                catch
                {
                    // A failure while splitting leaves the supply without a part number, so it
                    // falls to the model-based capacities below or keeps its current MaxCapacity.
                    s.PartNumber = "";
                }
                // Commas and semicolons are removed before the lookup. The lookup compares
                // lower-cased text, so part numbers match regardless of case.
                s.PartNumber = s.PartNumber.Replace(",", "").Replace(";", "");
                if (s.PartNumber.Length > 0)
                {
                    // WorkCentre 6400X toner keeps the MaxCapacity from the first pass, and part
                    // numbers not in the table also keep theirs.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" && s.Type == SupplyType.Toner)
                    { }
                    else if (s.PartNumber.ToLower() == "108r00668" ||
                        s.PartNumber.ToLower() == "108r00669" ||
                        s.PartNumber.ToLower() == "108r00670" ||
                        s.PartNumber.ToLower() == "108r00671")
                    {
                        s.MaxCapacity = 3000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00672")
                    {
                        s.MaxCapacity = 6000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00688")
                    {
                        s.MaxCapacity = 1000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00723" ||
                        s.PartNumber.ToLower() == "108r00724" ||
                        s.PartNumber.ToLower() == "108r00725" ||
                        s.PartNumber.ToLower() == "108r00727")
                    {
                        s.MaxCapacity = 3400;
                    }
                    else if (s.PartNumber.ToLower() == "113r00711" || s.PartNumber.ToLower() == "108r00796" || s.PartNumber.ToLower() == "108r00675")
                    {
                        s.MaxCapacity = 10000;
                    }
                    else if (s.PartNumber.ToLower() == "113r00712")
                    {
                        s.MaxCapacity = 19000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00717" || s.PartNumber.ToLower() == "108r00718")
                    {
                        s.MaxCapacity = 200000;
                    }
                    else if (s.PartNumber.ToLower() == "006r01275")
                    {
                        s.MaxCapacity = 20000;
                    }
                    else if (s.PartNumber.ToLower() == "106r01294")
                    {
                        s.MaxCapacity = 35000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00746" || s.PartNumber.ToLower() == "108r00747"
                        || s.PartNumber.ToLower() == "108r00748" || s.PartNumber.ToLower() == "108r00749"
                        || s.PartNumber.ToLower() == "106r01317" || s.PartNumber.ToLower() == "106r01318"
                        || s.PartNumber.ToLower() == "106r01319")
                    {
                        s.MaxCapacity = 14000;
                    }
                    else if ((s.PartNumber.ToLower() == "113r00736") || s.PartNumber.ToLower() == "108r00676"
                        || s.PartNumber.ToLower() == "108r00774" || s.PartNumber.ToLower() == "108r00775"
                        || s.PartNumber.ToLower() == "108r00776" || s.PartNumber.ToLower() == "108r00777")
                    {
                        s.MaxCapacity = 30000;
                    }
                    else if (s.PartNumber.ToLower() == "106r01218"
                        || s.PartNumber.ToLower() == "106r01219"
                        || s.PartNumber.ToLower() == "106r01220"
                        || s.PartNumber.ToLower() == "106r01316")
                    {
                        s.MaxCapacity = 12000;
                    }
                    else if (s.PartNumber.ToLower() == "106r01221")
                    {
                        s.MaxCapacity = 18000;
                    }
                    else if (s.PartNumber.ToLower() == "115r00055" || s.PartNumber.ToLower() == "115r00056")
                    {
                        s.MaxCapacity = 100000;
                    }
                    else if (s.PartNumber.ToLower() == "115r00059")
                    {
                        s.MaxCapacity = 150000;
                    }
                    else if (s.PartNumber.ToLower() == "106r01368")
                    {
                        s.MaxCapacity = 22000;
                    }
                    else if (s.PartNumber.ToLower() == "108r00815" || s.PartNumber.ToLower() == "108r00816")
                    {
                        s.MaxCapacity = 120000;
                    }
                    else if (s.PartNumber.ToLower() == "604k62200"
                        || s.PartNumber.ToLower() == "604k62210")
                    {
                        s.MaxCapacity = 600000;
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    //WorkCentre Pro 5020 DN
                    if (s.Description.ToLower().Contains("toner"))
                    {
                        s.MaxCapacity = 12000;
                    }
                    else if (s.Description.ToLower().Contains("drum"))
                    {
                        s.MaxCapacity = 22000;
                    }
                }

                // CalcStatusSupply runs only with a positive capacity and a unit other than 19.
                // Otherwise, a zero capacity with a level above 100 in unit 7 is marked -3, and
                // any other supply without a positive StatusRemain reports its raw level.
                if (s.Unit != 19 && s.MaxCapacity > 0)
                {
                    s.CalcStatusSupply();
                }
                else if (s.MaxCapacity == 0 && s.Level > 100 && s.Unit == 7)
                {
                    s.StatusRemain = -3;
                    s.Level = -3;
                }
                else if (s.StatusRemain <= 0)
                {
                    s.StatusRemain = s.Level;
                }
            }
        }

        /// <summary>
        /// Maps colorant text to a fixed colour name by lower-cased substring search, and the first
        /// test that matches wins. "Black Toner" gives "Black", text matching none gives "NoApply",
        /// and some non-English words for black, cyan and yellow are also accepted.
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
        /// After the base class loads the counters, the first Life counter found has its Mono and
        /// Color parts set to 0 and the loop stops; any later Life counter is left as it is.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter coun in _printerDevice.CountersList)
            {
                if (coun.Type == CounterType.Life)
                {
                    coun.Mono = 0;
                    coun.Color = 0;
                    break;
                }
            }
        }
    }

}
