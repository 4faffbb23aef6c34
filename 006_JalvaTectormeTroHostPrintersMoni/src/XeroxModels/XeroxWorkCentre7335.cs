/*
 * Gathers counters and supply data for one device over SNMP. LoadCountersList first uses
 * GetSubUnit to walk a table of unit descriptions and learn which sub-unit indexes to splice into
 * enterprise OIDs. It then reads each counter, sums the mono and color parts where a counter has
 * both, and hands every Counter to Statistic.AddCounter. LoadSuppliesList walks the supply
 * description column, reads the sibling columns for each index, turns colour names into fixed
 * values with GetColorantValue and adds each Supply. A second pass over
 * _printerDevice.SuppliesList takes part and serial numbers out of the descriptions, sets
 * capacities from a part-number table and settles StatusRemain.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP; 

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre7335 : XeroxStatistics
    {
        public XeroxWorkCentre7335(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override void LoadCountersList()
        {
            Counter c = new Counter();

            #region Get OIDs
            // The walk in GetSubUnit starts after this OID and stops once the answers leave the
            // prefix formed by dropping its final component.
            string hrLastUnitDescr = "1.3.6.1.2.1.25.3.2.1.3.0";

            string[] vetSubsPrinterUnit = GetSubUnit(hrLastUnitDescr);

            // The copy sub-unit index is fixed at 1 and is not looked up.
            string IdSubCopyUnit = "1";
            // Slots are taken by position. Slot 0, filled from the entry whose description
            // contains "copy", feeds IdSubFaxLineUnit; slot 1 (fax, not internet) feeds
            // IdSubFaxInternetUnit; slot 2 (fax and internet) feeds IdSubScanArrayUnit; slot 3
            // ("scann") feeds IdSubPagesPrinted. A slot that matched nothing is null and
            // concatenates as an empty string, giving OIDs such as ".6..20.3".
            string IdSubFaxLineUnit = vetSubsPrinterUnit[0];
            string IdSubFaxInternetUnit = vetSubsPrinterUnit[1];
            string IdSubScanArrayUnit = vetSubsPrinterUnit[2];
            string IdSubPagesPrinted = vetSubsPrinterUnit[3];
            #endregion

            #region Pages Counting
            c = new Counter(CounterType.PageCountingTotal);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Copy Counting
            c = new Counter(CounterType.CopyCounting);
            // With IdSubCopyUnit "1" this reads ".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7"; the
            // indexes that are looked up are spliced into the same position.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubCopyUnit + ".20.7", _printerDevice);//0000011  
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubCopyUnit + ".20.29", _printerDevice);//0000037
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Fax Counting
            c = new Counter(CounterType.CopyCountingTotal);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxLineUnit + ".20.3", _printerDevice);//0000141
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxLineUnit + ".20.25", _printerDevice);//0000165
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Copy or Print
            c = new Counter(CounterType.CopyCounterSimpleSrtNumbr);
            // Each colour side of this counter adds two readings taken from the fixed indexes 1
            // and 103, not from looked-up ones, and Total is their overall sum.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice) ;
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.5", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice) ;
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.27", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Copy Counting 2 Sided
            c = new Counter(CounterType.CopyCounting_2sided);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubCopyUnit + ".20.44", _printerDevice); //0000012
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubCopyUnit + ".20.43", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Fax Counting 2 Sided
            c = new Counter(CounterType.FaxCounting_2sided);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxLineUnit + ".20.6", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxLineUnit + ".20.28", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintingCounting_2sided);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.10", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.32", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxTransmittedCounting);
            // There is a single reading here, so only Total is set and Mono and Color are not
            // assigned.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxInternetUnit + ".20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxTransmittedCounting_2Sided);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubScanArrayUnit + ".20.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxCounter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubFaxInternetUnit + ".20.13", _printerDevice);
            // Two readings from different looked-up sub-units are summed into one fax total.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubScanArrayUnit + ".20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
             
             c = new Counter(CounterType.ScanValueSimpleSrt);
             // Four columns of the same sub-unit, 11, 12, 21 and 23, are summed into one total.
             c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubPagesPrinted + ".20.11", _printerDevice);
             c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubPagesPrinted + ".20.12", _printerDevice);
             c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubPagesPrinted + ".20.21", _printerDevice);
             c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubPagesPrinted + ".20.23", _printerDevice);
             Statistic.AddCounter(_printerDevice, c);

             
             c = new Counter(CounterType.FaxRcvCounting);
             c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + IdSubPagesPrinted + ".20.66", _printerDevice);
             Statistic.AddCounter(_printerDevice, c);
            #endregion

            #region Sheets - Total
            c = new Counter(CounterType.SheetsCountingTotal);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            #endregion

        }

        /// <summary>
        /// Walks the OID subtree under hrDesc with GetNextResponse and records each index's
        /// description. It returns four sub-unit indexes as strings, found by keywords in those
        /// descriptions. A slot whose keyword matched no description stays null.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            // hrDesc is advanced by reference at each step, so this copy keeps the starting OID
            // whose prefix bounds the walk.
            string hrDescCpy = hrDesc;
            string hrListStr = string.Empty;
            string[] vetResult = new string[4];
            int count = 0;

            Dictionary<int, string> dicHr = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    // GetNextResponse replaces hrDesc with the next OID reached; its returned
                    // value is not used here.
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);

                    // The walk ends when the new OID no longer contains the starting prefix, here
                    // "1.3.6.1.2.1.25.3.2.1.3". Any exception also ends it through the catch.
                    if (hrDesc.IndexOf(hrDescCpy.Substring(0, hrDescCpy.LastIndexOf("."))) == -1)
                        break;

                    // The index is the OID's last component. For "1.3.6.1.2.1.25.3.2.1.3.5",
                    // removing the prefix up to the last dot leaves ".5", and dropping the dot
                    // gives 5.
                    count = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }
                
                try
                {
                // For index 0 no read is made, and hrListStr keeps its previous value.
                if (count != 0)
                    hrListStr = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                }
                catch
                {
                    // A failed read sets hrDesc to null, which skips the Add below; the next
                    // GetNextResponse call then receives null.
                    hrDesc = null;
                }

                try
                {
                    // Dictionary.Add throws on a repeated index and the empty catch swallows it,
                    // so the first description stored for an index is kept.
                    if (hrDesc != null)
                    dicHr.Add(count, hrListStr);
                }
                catch { }
                
            }

            // Each entry's lowercase text is tested in this order: "copy", "scann", then "fax"
            // without "internet" and "fax" with it. An entry fills at most one slot, and a later
            // entry that matches the same slot overwrites it.
            foreach (KeyValuePair<int, string> item in dicHr)
            {
                if (item.Value.ToLower().IndexOf("copy") > -1)
                    vetResult[0] = item.Key.ToString();
                else if(item.Value.ToLower().IndexOf("scann") > -1)
                    vetResult[3] = item.Key.ToString();
                else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                    vetResult[1] = item.Key.ToString();
                else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1)
                    vetResult[2] = item.Key.ToString();
            }
            return vetResult;
        }

        /// <summary>
        /// Maps a colorant description to a fixed English colour name by case-insensitive substring
        /// tests, and also accepts some Spanish and Portuguese words. The first matching test wins,
        /// so "blue-black" gives "Black". Text containing none of the words gives "NoApply".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
                return "Black";
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo")||lexColorValue.ToLower().Contains("amarelo"))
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
        /// Works in two passes. The walk adds one Supply for each description index, and the loop
        /// over _printerDevice.SuppliesList then reworks each entry's description, part number,
        /// capacity and status.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Only the description column is walked. The other strings end with a dot so that each
            // supply's row index can be appended to read its matching row.
            string prtMarkerSuppliesDescr = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string maxValueSupply = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string remainValueSupply = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string classSupply = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string unitSupply = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string colorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string colorantSupplyIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // GetNextResponse moves prtMarkerSuppliesDescr to the next OID and returns
                    // that OID's value, which becomes the description.
                    supply.Description = SnmpHelper.GetNextResponse(ref prtMarkerSuppliesDescr, _printerDevice).ToString();
                    // Once the walk leaves the description column the loop ends. The test has no
                    // leading dot, so it matches whether or not the returned OID carries one.
                    if (!prtMarkerSuppliesDescr.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                        break;
                    if (supply.Description != null)
                    {
                        // Every "?" becomes "ç", so a description containing a real question mark
                        // is changed as well.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last OID component, for example 3 for
                        // "...43.11.1.1.6.1.3", and it keys all the sibling reads that follow.
                        int lastId = Convert.ToInt32(prtMarkerSuppliesDescr.Substring(prtMarkerSuppliesDescr.LastIndexOf(".") + 1));
                        supply.ClientControlID = lastId.ToString();
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantSupplyIndex + lastId.ToString(), _printerDevice);
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(classSupply + lastId.ToString(), _printerDevice);
                        // The colorant table is read at the supply's colorant index, not at its
                        // row index, and the raw text is reduced to a colour name.
                        supply.ColorantValue = this.GetColorantValue(SnmpHelper.GetResponse(colorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32(remainValueSupply + lastId.ToString(), _printerDevice);
                        supply.Unit = SnmpHelper.GetResponseInt32(unitSupply + lastId.ToString(), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxValueSupply + lastId.ToString(), _printerDevice);

                        try
                        {
                            // A negative level other than -3 is replaced by a reading from a
                            // separate fixed OID, and that reading is copied to StatusRemain; -3
                            // is left as read.
                            if (supply.Level < 0)
                            {
                                if (supply.Level != -3)
                                {
                                    supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                    supply.StatusRemain = supply.Level;
                                }
                            }

                            // A level above 100 with no positive capacity cannot become a share,
                            // so both Level and StatusRemain become -3.
                            if (supply.Level > 100)
                            {
                                if (supply.MaxCapacity <= 0)
                                {
                                    supply.Level = -3;
                                    supply.StatusRemain = -3;
                                }
                            }


                            // When both values are above 100, the remaining share is a percentage:
                            // Level 4500 of MaxCapacity 9000 gives StatusRemain 50.
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32((((double)supply.Level / (double)supply.MaxCapacity)) * 100);
                            }


                            // Unit 13 sets MaxCapacity to -2 only after the percentage above has
                            // used the capacity that was read.
                            if (supply.Unit == 13)
                                supply.MaxCapacity = -2;
                        }
                        catch
                        {
                            // Any failure in these adjustments sets the level to -999, but the
                            // supply is still added below.
                            supply.Level = -999;
                        }
                    }
                }
                catch
                {
                    // A failure in the walk or in the column reads ends the whole loop, and the
                    // supply being built is not added.
                    break;
                }
                // An empty description also ends the walk before the supply is added.
                if (supply.Description.Length == 0)
                    break;
                Statistic.AddSupply(_printerDevice, supply);
            }



            // The branch is chosen by the first marker found in the lowercase description. Any
            // exception inside the try clears PartNumber but keeps whatever Description had
            // already been assigned.
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                try
                {
                    if (item.Description.ToLower().IndexOf("p/n") > -1)
                    {

                        // The part number is taken to start at the last space. Without "(", the
                        // text "Toner, P/N ABC123" has its last space at 10 and length 17, so
                        // Substring(10, 7) trimmed gives "ABC123" and Description becomes "Toner
                        // (ABC123)". A description without a comma makes Substring(0, -1) throw,
                        // which lands in the catch.
                        int posiStringBegin = item.Description.LastIndexOf(" ");
                        int posiStringEnd = item.Description.Length;

                        if (item.Description.IndexOf("(") == -1)
                        {
                            posiStringEnd = (item.Description.Length - posiStringBegin);

                            string PartNumber = (item.Description.Substring(posiStringBegin, posiStringEnd)).Trim();

                            item.PartNumber = PartNumber;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        }
                        else
                        {
                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // With "110 v", the start moves 14 characters left of the last
                                // space and the end is the last "(". This gives the part number
                                // and the rebuilt Description directly.
                                posiStringBegin -= 14;
                                posiStringEnd = item.Description.LastIndexOf("(");
                                item.PartNumber = item.Description.Substring(posiStringBegin, (posiStringEnd - posiStringBegin)).Trim();
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                // continue skips the rest of this iteration, so this supply gets
                                // no PartNumber clean-up, capacity lookup or status calculation.
                                continue;
                            }

                            // posiStringEnd becomes a length here, running from the last space to
                            // the first "(", and is used below.
                            posiStringEnd = item.Description.IndexOf("(") - posiStringBegin;
                        }


                        // The no-"(" path has already filled PartNumber unless the text after the
                        // last space was blank, so this block mostly serves the "(" path.
                        if (item.PartNumber.Length == 0)
                        {

                            string PartNumber = (item.Description.Substring(posiStringBegin, posiStringEnd)).Trim();
                            item.PartNumber = PartNumber;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                            
                            // If the rebuilt description holds none of the six listed part numbers
                            // but contains the two-word phrase tested last, it is cut to the text
                            // after that phrase and a space. For example, "<phrase> Drum (A1)"
                            // becomes "Drum (A1)".
                            if (item.Description.ToLower().IndexOf("108r00723") == -1 &&
                                item.Description.ToLower().IndexOf("108r00724") == -1 &&
                                item.Description.ToLower().IndexOf("108r00725") == -1 &&
                                item.Description.ToLower().IndexOf("108r00727") == -1 &&
                                item.Description.ToLower().IndexOf("108r00676") == -1 &&
                                item.Description.ToLower().IndexOf("109r00754") == -1 &&
                                item.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {

                                // This match is case-insensitive, like the lowercase test above
                                // it.
                                posiStringBegin = item.Description.ToLower().IndexOf("genuine xerox") + (String.Concat("genuine xerox", " ")).Length;
                                posiStringEnd = item.Description.Length - posiStringBegin;

                                item.Description = item.Description.Substring(posiStringBegin, posiStringEnd).Trim();                                
                            }                           
                        }
                        
                    }
                    
                    else if (item.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The text after the two letters becomes SerialNumber, and the text before
                        // them becomes Description with semicolons turned into spaces:
                        // "Drum;SN12345" gives "12345" and "Drum ". The "s/n" forms below contain
                        // no "sn", so they still reach their own branches.
                        int posi = item.Description.ToLower().IndexOf("sn");
                        item.SerialNumber = item.Description.Substring(posi + 2);
                        item.Description = item.Description.Substring(0, posi);
                        item.Description = item.Description.Replace(";", " ");
                    }

                    else if (item.Description.ToLower().IndexOf("s/n:crum") > -1)//POSSUI UM CASO EM QUE O S/N VEM ASSIM...
                    {
                        int posi = item.Description.ToLower().IndexOf("s/n:crum");
                        // The serial starts 9 characters after the match, one past the 8-character
                        // marker: "Toner S/N:CRUM-0001" gives "0001" and Description "Toner ".
                        item.SerialNumber = item.Description.Substring(posi + 9);
                        item.Description = item.Description.Substring(0, posi);
                    }

                    else if (item.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int posi = item.Description.ToLower().IndexOf("s/n");
                        // Here the serial keeps the marker itself: "Fuser S/N 77" gives "S/N 77"
                        // and Description "Fuser ".
                        item.SerialNumber = item.Description.Substring(posi);
                        item.Description = item.Description.Substring(0, posi);
                    }

                    else if (item.Description.ToLower().IndexOf(", pn") > -1)
                    {

                        // Works out the same positions as the P/N branch.
                        int posiStringBegin = item.Description.LastIndexOf(" ");
                        int posiStringEnd = item.Description.Length;

                        if (item.Description.IndexOf("(") == -1)
                        {
                            posiStringEnd = (item.Description.Length - posiStringBegin);

                            string PartNumber = (item.Description.Substring(posiStringBegin, posiStringEnd)).Trim();

                            item.PartNumber = PartNumber;
                            item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        }
                        else
                        {
                            if (item.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                posiStringBegin -= 14;
                                posiStringEnd = item.Description.LastIndexOf("(");
                                item.PartNumber = item.Description.Substring(posiStringBegin, (posiStringEnd - posiStringBegin)).Trim();
                                item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                                // As in the P/N branch, continue skips the clean-up, capacity
                                // lookup and status steps for this supply.
                                continue;
                            }

                            posiStringEnd = item.Description.IndexOf("(") - posiStringBegin;
                            // Unlike the P/N branch, this path keeps the original Description and
                            // sets only PartNumber.
                            item.PartNumber = item.Description.Substring(posiStringBegin, posiStringEnd).Trim();
                        }

                    }//Reorder capture
                    else if (item.Description.ToLower().IndexOf("reorder number") > -1 && 
                            item.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word is the part number, and the rebuilt Description has no
                        // space before "(": "Cyan Toner, Reorder Number X9" becomes "Cyan
                        // Toner(X9)".
                        item.PartNumber = (item.Description.Substring(item.Description.LastIndexOf(" "))).Trim();
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";
                    }
                    else if (item.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With "(standard capacity)", the part number lies between the last space
                        // and the last comma, with commas removed. Otherwise it is the text after
                        // the last comma, so "Toner, Reorder Numbers A1, B2" gives "B2" and
                        // Description "Toner(B2)".
                        if (item.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(" "), (item.Description.LastIndexOf(",") - item.Description.LastIndexOf(" "))).Trim().Replace(",", ""); 
                        }
                        else
                            item.PartNumber = item.Description.Substring(item.Description.LastIndexOf(",") + 1).Trim();

                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + "(" + item.PartNumber + ")";
                    }

                }
                catch
                {
                    item.PartNumber = "";
                }

                //CRIADO PARA AJUSTAR O MAXCAP DE SUPPLIES E RETIRAR O , E ;
                item.PartNumber = item.PartNumber.Replace(",", "").Replace(";", "");

                if (item.PartNumber.Length > 0)
                {

                    // For one fixed model string, device-type supplies keep the capacity read from
                    // the device. Every other supply that has a part number goes through the
                    // table.
                    if (_printerDevice.Model.ToLower() == "workcentre 6400x" && item.Type == SupplyType.deviceSupply)
                    { }
                    else 
                    { 
                        // Lowercase part numbers map to fixed capacities. A part number that is
                        // not listed keeps the MaxCapacity read from the device, or -2 from the
                        // unit-13 rule.
                        switch (item.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                item.MaxCapacity = 3000;
                                break;

                            case "108r00672":
                                item.MaxCapacity = 6000;
                                break;

                            case "108r00688":
                                item.MaxCapacity = 1000;
                                break;

                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                item.MaxCapacity = 3400;
                                break;

                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                item.MaxCapacity = 10000;
                                break;

                            case "113r00712":
                                item.MaxCapacity = 19000;
                                break;

                            case "108r00717":
                            case "108r00718":
                                item.MaxCapacity = 200000;
                                break;

                            case "006r01275":
                                item.MaxCapacity = 20000;
                                break;

                            case "106r01294":
                                item.MaxCapacity = 35000;
                                break;

                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                item.MaxCapacity = 14000;
                                break;

                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                item.MaxCapacity = 30000;
                                break;

                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                item.MaxCapacity = 12000;
                                break;

                            case "106r01221":
                                item.MaxCapacity = 18000;
                                break;

                            case "115r00055":
                            case "115r00056":
                                item.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                item.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                item.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                item.MaxCapacity = 120000;
                                break;

                            case "604k62200":
                            case "604k62210":
                                item.MaxCapacity = 600000;
                                break;
                        }
                    }
                }

                else
                {
                    // Without a part number, capacities are set only for models whose name
                    // contains one fixed string. The choice depends on the description, with
                    // "toner" checked before "drum".
                    if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                    {
                        if (item.Description.ToLower().Contains("toner"))
                        {
                            item.MaxCapacity = 12000;
                        }
                        else if (item.Description.ToLower().Contains("drum"))
                        {
                            item.MaxCapacity = 22000;
                        }
                    }
                }
                
                
                // Status is settled once for each supply. A positive capacity outside unit 19 goes
                // to CalcStatusSupply; otherwise StatusRemain falls back to Level when it is not
                // already positive. A unit-13 supply, with MaxCapacity -2, skips the first two
                // branches.
                if (item.Unit != 19 && item.MaxCapacity > 0)
                {
                    item.CalcStatusSupply();
                }
                else if (item.MaxCapacity == 0 && item.Level > 100 && item.Unit == 7)
                {
                    //caso toner seja l00d ou seja percentual
                    item.StatusRemain = -3;
                    item.Level = -3;
                }
                else if (item.StatusRemain <= 0)
                {
                    item.StatusRemain = item.Level;
                }
                
            }


        }


    }
}
