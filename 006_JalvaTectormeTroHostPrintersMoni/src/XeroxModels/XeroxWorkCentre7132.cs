/*
 * Reads one printer's counters and supplies over SNMP into the PrinterDevice kept in
 * _printerDevice, which the constructor sets. LoadCountersList reads fixed OIDs and adds seven
 * counters through Statistic.AddCounter in a fixed order, each built from one to four SNMP reads.
 * LoadSuppliesList gathers raw supply rows by walking the description column, then reparses every
 * supply in the device's SuppliesList for part and serial numbers, capacities and remaining
 * status. GetColorantValue maps the colorant text read during the walk to a fixed name.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Public model-specific override of the base statistics class.
    /// </summary>
    public class XeroxWorkCentre7132 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read and Statistic call in this class is made for.
        /// </summary>
        public XeroxWorkCentre7132(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Does not call the base counter load, so the seven counters below are the only ones this
        /// method adds. Each is a new object, so reassigning c does not change counters already
        /// added.
        /// </summary>
        public override void LoadCountersList()
        {
            // The device counter gets only Total; Mono and Color keep whatever a new Counter
            // starts with.
            Counter c = new Counter(CounterType.Device);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Total is the sum of the two reads, e.g. Mono 1200 and Color 300 give 1500; it is not
            // read from the device.
            c = new Counter(CounterType.Total);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // The copy counter is built the same way, from OIDs in another branch of the same
            // prefix.
            c = new Counter(CounterType.Copy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // Print and Scan counters carry only a Total, read from one OID each.
            c = new Counter(CounterType.Print);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Scan);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Impressão Única - Copy+Print+Scan
            c = new Counter(CounterType.PrintOnce);
            // Total adds two OIDs together; Mono and Color then read the same two OIDs again with
            // separate requests, so this counter costs four SNMP calls.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice);
            // Mono takes the OID that was added first to Total and Color the second.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Impressão Duplex - Print+CAR+Copy+Scan
            c = new Counter(CounterType.PrintDuplex);
            // The duplex Total sums three OIDs from three branches; Mono and Color are not set.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.8", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.4", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Maps the colorant text read during the supply walk: case-insensitive substring tests in
        /// a fixed order, first hit wins, NoApply when nothing matches; Spanish and Portuguese
        /// color words count for black, cyan and yellow.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            //colantValue = Black/Cyan/Magenta/Yellow/White/Red/Green/Blue/NoApply
            if ((lexColorValue.ToLower().IndexOf("black") > -1) || (lexColorValue.ToLower().Contains("negro")) || (lexColorValue.ToLower().Contains("preto")))
                return "Black";
            else if ((lexColorValue.ToLower().IndexOf("cyan") > -1) || (lexColorValue.ToLower().Contains("ciano")))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if ((lexColorValue.ToLower().IndexOf("yellow") > -1) || (lexColorValue.ToLower().Contains("amarillo")) || (lexColorValue.ToLower().Contains("amarelo")))
                return "Yellow";
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            else
                return "NoApply";
        }

        /// <summary>
        /// Same two-pass parse as the 7120, with the colorant read through the supply's colorant index as
        /// there. Here the only unit cleared is 13, and toner capacity is not cleared.
        /// </summary>
        public override void LoadSuppliesList()
        {
            //descrição, capacidade maxima, nivel atual, unidades, tipo, colorant value
            string sOIDPrefixDesc = ".1.3.6.1.2.1.43.11.1.1.6.1";
            // These prefixes end with a dot so the row index can be appended; the description
            // prefix above has none because get-next starts from it.
            string sOIDPrefixLevelMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string sOIDPrefixLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string sOIDPrefixMarkerSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string sOIDPrefixMarkerSupplyUnits = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            // Colorant names are read at the ColorantIndex row, not at the supply row.
            string sOIDPrefixMarkerColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            // The loop ends only by break: when the walk leaves the description column, when the
            // outer try throws, or on an empty description.
            do
            {
                // A new Supply for each row; on the breaks below it is dropped without being
                // added.
                Supply sup = new Supply();
                try
                {
                    // The ref argument is moved to the OID of the returned value, which the next
                    // line tests and the next iteration continues from.
                    sup.Description = SnmpHelper.GetNextResponse(ref sOIDPrefixDesc, _printerDevice).ToString();

                    // Stops once the returned OID no longer contains the description column
                    // prefix, before anything from that row is stored.
                    if (!sOIDPrefixDesc.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;
                    if (sup.Description != null)
                    {
                        // Replaces three characters in the raw text with ç or ã; every literal
                        // question mark becomes ç as well.
                        sup.Description = sup.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the number after the last dot of the returned OID; for
                        // an OID ending in .6.1.2 it is 2. It is also kept as text in
                        // ClientControlID.
                        int ulMarkerSupplyIndex = Convert.ToInt32(sOIDPrefixDesc.Substring(sOIDPrefixDesc.LastIndexOf(".") + 1));
                        sup.ClientControlID = ulMarkerSupplyIndex.ToString();
                        // The integer is cast to SupplyType without a check; it is compared with
                        // Toner in the capacity table guard of the second loop.
                        sup.Type = (SupplyType)SnmpHelper.GetResponseInt32(sOIDPrefixMarkerSupplyType + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        // The colorant is looked up through the supply's colorant index column.
                        sup.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        // The text found at that colorant row is passed to GetColorantValue.
                        sup.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(sOIDPrefixMarkerColorant + sup.ColorantIndex.ToString(), _printerDevice).ToString());
                        // Level, Unit and MaxCapacity come from the same row index and feed the
                        // adjustments below.
                        sup.Level = SnmpHelper.GetResponseInt32(sOIDPrefixLevel + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        sup.Unit = SnmpHelper.GetResponseInt32(sOIDPrefixMarkerSupplyUnits + ulMarkerSupplyIndex.ToString(), _printerDevice);
                        sup.MaxCapacity = SnmpHelper.GetResponseInt32(sOIDPrefixLevelMaxCapacity + ulMarkerSupplyIndex.ToString(), _printerDevice);

                        // A failure in these adjustments keeps the supply but sets Level to -999;
                        // the outer catch is not reached.
                        try
                        {
                            // Negative levels other than -3 are re-read from one fixed OID that is
                            // the same for every row, and StatusRemain copies that value.
                            if ((sup.Level < 0) && (sup.Level != -3))
                            {
                                sup.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                sup.StatusRemain = sup.Level;
                            }
                            // A Level over 100 with capacity 0 or less is set to -3 along with
                            // StatusRemain, which also keeps it out of the percentage step.
                            if ((sup.Level > 100) && (sup.MaxCapacity <= 0))
                            {
                                sup.Level = -3;
                                sup.StatusRemain = -3;
                            }
                            // With both Level and capacity over 100, StatusRemain becomes their
                            // rounded ratio in percent, e.g. 2500 of 10000 gives 25.
                            if ((sup.Level > 100) && (sup.MaxCapacity > 100))
                                sup.StatusRemain = Convert.ToInt32((((double)sup.Level / (double)sup.MaxCapacity) * 100));
                            // Unit 13 rows are not excluded by the unit check at the end of the
                            // second loop, but the -2 capacity fails its MaxCapacity > 0 test
                            // unless the part-number table sets a new one.
                            if (sup.Unit == 13)
                            {
                                sup.MaxCapacity = -2;
                            }
                        }
                        catch
                        {
                            // Earlier assignments in this try, such as StatusRemain, are kept.
                            sup.Level = -999;
                        }
                    }
                }
                catch
                {
                    // Ends the walk; the partly built supply is not added.
                    break;
                }
                // An empty description ends the walk as well.
                if (sup.Description.Length == 0)
                    break;
                // Stored with its raw text; the second loop rewrites it in place.
                Statistic.AddSupply(_printerDevice, sup);
            } while (true);

            //Após adicionar todos supplies na lista de supplies
            //enumerar todos supplies da lista para tratar descrição, serial number e part number
            foreach (Supply aSup in _printerDevice.SuppliesList)
            {
                // Exceptions from the string cuts below are caught and clear the part number;
                // changes already made to Description remain.
                try
                {
                    // The first matching branch wins, so a description with "p/n" never reaches
                    // the serial number branches.
                    if (aSup.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // The part number is assumed to start at the last space; iTam is the
                        // length to take and is recomputed per case.
                        int iPos = aSup.Description.LastIndexOf(" ");
                        int iTam = aSup.Description.Length;
                        if (aSup.Description.IndexOf("(") == -1)
                        {
                            // Without a parenthesis, e.g. "Cyan Toner, P/N 108R00747" gives
                            // PartNumber "108R00747" and Description "Cyan Toner (108R00747)".
                            iTam = aSup.Description.Length - iPos;
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            // A missing comma makes Substring(0, -1) throw, and the catch then
                            // clears the part number set just before.
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                        }
                        else
                        {
                            if (aSup.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // For "110 v" descriptions the part number begins 14 characters
                                // before the last space and ends at the last "(".
                                iPos = iPos - 14;
                                iTam = aSup.Description.LastIndexOf("(");
                                aSup.PartNumber = aSup.Description.Substring(iPos, iTam - iPos).Trim();
                                aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                                // continue leaves out the comma cleanup, capacity table and status
                                // steps for this supply.
                                continue;
                            }
                            else
                                iTam = aSup.Description.IndexOf("(") - iPos;
                        }

                        // Skipped when the no-parenthesis path already produced a non-empty part
                        // number; otherwise the part number runs from the last space to the first
                        // "(", and a "(" before the last space gives a negative length that
                        // throws.
                        if (aSup.PartNumber.Length == 0)
                        {
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                            // Except for the listed part numbers, the "genuine xerox" prefix is
                            // removed. Its position is found in the lower-case text.
                            if (aSup.Description.ToLower().IndexOf("108r00723") == -1)
                                if (aSup.Description.ToLower().IndexOf("108r00724") == -1)
                                    if (aSup.Description.ToLower().IndexOf("108r00725") == -1)
                                        if (aSup.Description.ToLower().IndexOf("108r00727") == -1)
                                            if (aSup.Description.ToLower().IndexOf("108r00676") == -1)
                                                if (aSup.Description.ToLower().IndexOf("109r00754") == -1)
                                                    if (aSup.Description.ToLower().IndexOf("genuine xerox") > -1)
                                                    {
                                                        // Starts one character past the end of the prefix,
                                                        // for the following space, and keeps the trimmed
                                                        // rest, so the prefix is dropped from the display
                                                        // name.
                                                        iPos = aSup.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                                        iTam = aSup.Description.Length - iPos;
                                                        aSup.Description = aSup.Description.Substring(iPos, iTam).Trim();
                                                    }
                        }
                    }
                    else if (aSup.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // "sn" can match inside any word; the serial number is the text after it,
                        // the description the text before, with semicolons turned into spaces.
                        int iPos = aSup.Description.ToLower().IndexOf("sn");
                        aSup.SerialNumber = aSup.Description.Substring(iPos + 2);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                        aSup.Description = aSup.Description.Replace(";", " ");
                    }
                    else if (aSup.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        int iPos = aSup.Description.ToLower().IndexOf("s/n:crum");
                        // Skips 9 characters from the marker's start: the 8-character marker and
                        // one more.
                        aSup.SerialNumber = aSup.Description.Substring(iPos + 9);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                    }
                    else if (aSup.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int iPos = aSup.Description.ToLower().IndexOf("s/n");
                        // The serial number keeps the "s/n" marker itself, since the cut starts at
                        // the marker.
                        aSup.SerialNumber = aSup.Description.Substring(iPos);
                        aSup.Description = aSup.Description.Substring(0, iPos);
                    }
                    else if (aSup.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // Same cuts as the p/n branch, but with a parenthesis and no "110 v" it
                        // only sets the part number and leaves Description as it is.
                        int iPos = aSup.Description.LastIndexOf(" ");
                        int iTam = aSup.Description.Length;
                        if (aSup.Description.IndexOf("(") == -1)
                        {
                            iTam = aSup.Description.Length - iPos;
                            string strPN = aSup.Description.Substring(iPos, iTam).Trim();
                            aSup.PartNumber = strPN;
                            aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                        }
                        else
                        {
                            if (aSup.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                iPos = iPos - 14;
                                iTam = aSup.Description.LastIndexOf("(");
                                aSup.PartNumber = aSup.Description.Substring(iPos, iTam - iPos).Trim();
                                aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + " (" + aSup.PartNumber + ")";
                                // continue gives this supply the same skip as in the p/n branch.
                                continue;
                            }
                            else
                                aSup.PartNumber = aSup.Description.Substring(iPos, aSup.Description.IndexOf("(") - iPos).Trim();
                        }
                    }
                    else if ((aSup.Description.ToLower().IndexOf("reorder number") > -1) && (aSup.Description.ToLower().IndexOf("reorder numbers") == -1))
                    {
                        // Singular phrase only: the last word becomes the part number, e.g.
                        // "Toner, Reorder Number 006R01275" gives "006R01275" and
                        // "Toner(006R01275)", without a space before the parenthesis.
                        aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(" ")).Trim();
                        aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + "(" + aSup.PartNumber + ")";
                    }
                    else if (aSup.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // For "(standard capacity)", the part number is between the last space and
                        // the last comma. Otherwise it is the trimmed text after the last comma.
                        if (aSup.Description.ToLower().IndexOf("(standard capacity)") > -1)
                            aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(" "), aSup.Description.LastIndexOf(",") - aSup.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        else
                            aSup.PartNumber = aSup.Description.Substring(aSup.Description.LastIndexOf(",") + 1).Trim();
                        // Description becomes the text before the first comma plus the part number
                        // in parentheses, with no space between.
                        aSup.Description = aSup.Description.Substring(0, aSup.Description.IndexOf(",")) + "(" + aSup.PartNumber + ")";
                    }
                }
                catch
                {
                    // Clears only the part number; the capacity table is then skipped.
                    aSup.PartNumber = "";
                }

                // PartNumber carregado - apenas remover os caracteres de virgula e ponto e vírgula
                aSup.PartNumber = aSup.PartNumber.Replace(",", "").Replace(";", "");

                // Non-empty part numbers go to the table; a number that matches no case label
                // keeps the earlier capacity.
                if (aSup.PartNumber.Length > 0)
                {
                    // Toner on the one model compared here keeps its capacity from the first loop;
                    // every other pairing of model and supply type uses the table.
                    if ((_printerDevice.Model.ToLower() != "workcentre 6400x") ||
                        (aSup.Type != SupplyType.Toner))
                    {
                        // Lower-casing lets upper-case part numbers match the lower-case labels.
                        switch (aSup.PartNumber.ToLower())
                        {
                            #region Toner
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                aSup.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                aSup.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                aSup.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                aSup.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                aSup.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                aSup.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                aSup.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                aSup.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                aSup.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                aSup.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                aSup.MaxCapacity = 30000;
                                break;
                            #endregion

                            #region Drum
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                aSup.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                aSup.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                aSup.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                aSup.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                aSup.MaxCapacity = 22000;
                                break;
                            #endregion

                            #region Fuser
                            case "108r00815":
                            case "108r00816":
                                aSup.MaxCapacity = 120000;
                                break;
                            #endregion

                            #region Developer Unit
                            case "604k62200":
                            case "604k62210":
                                aSup.MaxCapacity = 600000;
                                break;
                            #endregion
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // With no part number, a matching model gets 12000 for descriptions containing
                    // "toner" and otherwise 22000 for "drum"; other supplies keep their capacity.
                    if (aSup.Description.ToLower().Contains("toner"))
                        aSup.MaxCapacity = 12000;
                    else if (aSup.Description.ToLower().Contains("drum"))
                        aSup.MaxCapacity = 22000;
                }

                // CalcStatusSupply runs only for units other than 19 with a positive capacity;
                // unit 13 rows still holding the -2 from the first loop fall to the later
                // branches. Zero capacity, Level over 100 and unit 7 give -3 for both fields;
                // otherwise a StatusRemain of 0 or less takes Level.
                if ((aSup.Unit != 19) && (aSup.MaxCapacity > 0))
                    aSup.CalcStatusSupply();
                else if ((aSup.MaxCapacity == 0) && (aSup.Level > 100) && (aSup.Unit == 7))
                {
                    aSup.StatusRemain = -3;
                    aSup.Level = -3;
                }
                else if (aSup.StatusRemain <= 0)
                    aSup.StatusRemain = aSup.Level;
            }
        }
    }
}
