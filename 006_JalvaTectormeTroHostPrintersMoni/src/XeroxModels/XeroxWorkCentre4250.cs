/*
 * Reads page counters and supply data for one multifunction device over SNMP, adapting the OIDs to
 * whichever functions the device reports. LoadCountersList first calls GetSubUnit, which walks the
 * table under _hrFunctionsOID and sorts its entries by keyword into copier, fax, internet fax,
 * scanner and server fax indices. Each index that was found is spliced into the counter OIDs, and
 * counters tied to a function that was not found are skipped. LoadSuppliesList walks the supply
 * table row by row and normalises levels. It then reparses each description into a part number or
 * serial number and uses the part number to fill in known capacities before computing the
 * remaining status. GetColorantValue turns the colorant text into a colour name.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// The class has default (internal) access, so it can only be created within its own assembly.
    /// Both Load methods rely on the _printerDevice set by this constructor.
    /// </summary>
    class XeroxWorkCentre4250 : XeroxStatistics
    {
        public XeroxWorkCentre4250(PrinterDevice device)
        {
            _printerDevice = device;
        }

        #region Load Counters
        //Carregar a lista de contadores da impressora
        public override void LoadCountersList()
        {
            // This array is replaced by GetSubUnit's five-slot result, whose slots are, in order,
            // copier, fax, internet fax, scanner and server fax.
            string[] functionsArray = new string[6];

            // The print, duplex and blank-duplex counters, and the second half of the Total
            // counter, read from index 1 whatever functions were found.
            string _hrDeviceIndex = "1";

            string _copierFunc = string.Empty;
            string _faxFunc = string.Empty;
            string _internetFaxFunc = string.Empty;
            string _scannerFunc = string.Empty;
            string _serverFaxFunc = string.Empty;

            string _hrFunctionsOID = "1.3.6.1.2.1.25.3.2.1.3";

            functionsArray = GetSubUnit(_hrFunctionsOID);

            // The empty catch means that a failure here leaves the remaining functions empty, so
            // their counters are skipped rather than the whole load failing.
            try
            {
                _hrDeviceIndex = "1";
                #region DeviceIndex

                // A function that was not found keeps an empty string, so these length checks
                // fail and the reads guarded by that function are skipped.
                if (functionsArray[0] != null && functionsArray[0].Length > 0)
                {
                    _copierFunc = functionsArray[0];
                }

                if (functionsArray[1] != null && functionsArray[1].Length > 0)
                {
                    _faxFunc = functionsArray[1];
                }
                if (functionsArray[2] != null && functionsArray[2].Length > 0)
                {
                    _internetFaxFunc = functionsArray[2];
                }
                if (functionsArray[3] != null && functionsArray[3].Length > 0)
                {
                    _scannerFunc = functionsArray[3];
                }
                if (functionsArray[4] != null && functionsArray[4].Length > 0)
                {
                    _serverFaxFunc = functionsArray[4];
                }
                #endregion
            }
            catch { }

            #region Engine Cycles
            // EngineCycles sets only Total, read from the base class's OIDGeneral.
            Counter counter = new Counter(CounterType.EngineCycles);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Printer
            //prints the mono and color jobs
            counter = new Counter(CounterType.Print);
            // Mono adds three readings and Color adds two, and Total is their sum. For example,
            // 100 + 20 + 5 and 30 + 10 give Mono 125, Color 40 and Total 165.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.7", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.73", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.74", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.29", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.72", _printerDevice);

            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Copier
            // This counter is added only when GetSubUnit found a copier entry, and its OIDs use
            // that entry's index in place of the device index.
            if (_copierFunc.Length > 0)
            {
                counter = new Counter(CounterType.Copier);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.25", _printerDevice);
                counter.Total = counter.Mono + counter.Color;

                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion

            #region Total
            counter = new Counter(CounterType.Total);

            // Without a copier entry, Mono and Color are not set here, so the index-1 readings
            // below are added onto whatever a new Counter starts with. With a copier entry, copier
            // readings of 500/50 plus index-1 readings of 200/20 give Mono 700, Color 70 and Total
            // 770.
            if (_copierFunc.Length > 0)
            {
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.27", _printerDevice);
            }

            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.9", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.31", _printerDevice);

            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region MonoDuplex
            counter = new Counter(CounterType.MonoDuplex);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.44", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.43", _printerDevice);
            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region BlankPrint
            if (_copierFunc.Length > 0)
            {
                // Blank print uses the copier index, so it is skipped when no copier entry exists,
                // while the duplex counters around it are always added.
                counter = new Counter(CounterType.BlankPrint);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _copierFunc + ".20.28", _printerDevice);
                counter.Total = counter.Mono + counter.Color;

                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion

            #region BlankPrintDuplex
            // Like MonoDuplex, blank duplex reads only index 1, so it is added whether or not any
            // function was found.
            counter = new Counter(CounterType.BlankPrintDuplex);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.10", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _hrDeviceIndex + ".20.32", _printerDevice);
            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Fax
            // The block is entered if any one of the three fax-related functions was found. The
            // readings under the fixed index 104 are added no matter which one it was, giving up
            // to eight readings summed into Total.
            if (_faxFunc.Length > 0 || _serverFaxFunc.Length > 0 || _internetFaxFunc.Length > 0)
            {
                counter = new Counter(CounterType.Fax);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _faxFunc + ".20.14", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _internetFaxFunc + ".20.14", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _serverFaxFunc + ".20.14", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _faxFunc + ".20.16", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _faxFunc + ".20.17", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _faxFunc + ".20.19", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.15", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion

            #region ADF_INFeed
            // Only the internet fax index selects this counter; the other functions play no part
            // in it.
            if (_internetFaxFunc.Length > 0)
            {
                counter = new Counter(CounterType.ADF_INFeed);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _internetFaxFunc + ".20.17", _printerDevice);

                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion

            #region FaxSend
            // A second counter of CounterType.Fax is built here, after the one above. It sums the
            // ".20.13" readings of the fax and internet fax indices plus those of the fixed
            // indices 138, 139 and 104, and both counters are passed to Statistic.AddCounter.
            if (_faxFunc.Length > 0 || _internetFaxFunc.Length > 0)
            {
                counter = new Counter(CounterType.Fax);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _faxFunc + ".20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _internetFaxFunc + ".20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion

            #region CopyScan
            // CopyScan and PrintScan both depend on the scanner entry; CopyScan sums three
            // readings while PrintScan reads one.
            if (_scannerFunc.Length > 0)
            {
                counter = new Counter(CounterType.CopyScan);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _scannerFunc + ".20.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _scannerFunc + ".20.12", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _scannerFunc + ".20.21", _printerDevice);

                Statistic.AddCounter(_printerDevice, counter);

                #region PrintScan
                counter = new Counter(CounterType.PrintScan);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + _scannerFunc + ".20.66", _printerDevice);

                Statistic.AddCounter(_printerDevice, counter);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Walks the table under hrDesc with GetNextResponse and stores each entry's text in a map
        /// keyed by the last OID segment. It then sorts the entries into the five function slots
        /// using keywords in their text. The walk stops when the returned OID leaves the parent of
        /// hrDesc, when a step throws, or when a key repeats.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string hrDescInitial = hrDesc;
            string hrDevDescStr = string.Empty;
            // Slots default to empty so a function that is not found yields an empty string.
            string[] strFunc = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            int strFuncIdx = 0;
            Dictionary<int, string> descrFunc = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                    // The prefix is the starting OID cut at its last dot. For
                    // "1.3.6.1.2.1.25.3.2.1.3", the walk continues while OIDs contain
                    // "1.3.6.1.2.1.25.3.2.1", which also matches the columns after the starting
                    // one.
                    if (hrDesc.IndexOf(hrDescInitial.Substring(0, hrDescInitial.LastIndexOf("."))) == -1)
                    {
                        break;
                    }
                    // Removing everything up to the last dot leaves ".N", and dropping the dot
                    // gives N, so an OID ending ".3.5" yields 5. A non-numeric tail throws, which
                    // ends the walk.
                    strFuncIdx = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }

                try
                {
                    if (strFuncIdx != 0)
                    {
                        hrDevDescStr = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed read sets hrDesc to null, so the entry is not stored below, and the
                    // next GetNextResponse call is passed that null.
                    hrDesc = null;
                }

                try
                {
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a key that is already present, and the catch
                        // turns that into the end of the walk. So a walk that reaches an index it
                        // has already seen stops there.
                        descrFunc.Add(strFuncIdx, hrDevDescStr);
                    }
                }
                catch
                {
                    break;
                }

            }

            foreach (KeyValuePair<int, string> func in descrFunc)
            {
                // Keywords are tested on lowercased text in this order: "copy", "scann", fax
                // without "internet", then fax with "internet". A text matching several goes to
                // the first match, and when two entries land in the same slot, the one enumerated
                // later wins.
                if (func.Value.ToLower().IndexOf("copy") > -1)
                {
                    strFunc[0] = func.Key.ToString();
                }
                else
                {
                    if (func.Value.ToLower().IndexOf("scann") > -1)
                    {
                        strFunc[3] = func.Key.ToString();
                    }
                    else
                    {
                        if (func.Value.ToLower().IndexOf("fax") > -1 && func.Value.ToLower().IndexOf("internet") == -1)
                        {
                            strFunc[1] = func.Key.ToString();
                        }
                        else
                        {
                            if (func.Value.ToLower().IndexOf("fax") > -1 && func.Value.ToLower().IndexOf("internet") > -1)
                            {
                                strFunc[2] = func.Key.ToString();
                            }
                            else
                            {
                                // Any fax description already falls into slot 1 or 2 above, so
                                // this branch is never reached and slot 4 stays empty.
                                if (func.Value.ToLower().IndexOf("fax") > -1)
                                {
                                    strFunc[4] = func.Key.ToString();
                                }
                            }
                        }
                    }
                }
            }

            return strFunc;
        }
        #endregion

        #region Load Supplies
        //Carregar a lista de suprimentos da impressora
        public override void LoadSuppliesList()
        {
            // These strings are prefixes to which an index is appended. OIDDESC has no trailing
            // dot because it is where the GetNextResponse walk starts, and OIDCOLOR is indexed by
            // the colorant index rather than the row.
            string OIDDESC = ".1.3.6.1.2.1.43.11.1.1.6.1";
            string OIDUSAGE = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDREMAIN = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string OIDSTATUS = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDUNIT = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string OIDCOLOR = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string OIDCOLORINDEX = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    // GetNextResponse advances OIDDESC by reference, so each pass reads the next
                    // supply row, and the check below ends the loop once the OID leaves that
                    // column.
                    supply.Description = SnmpHelper.GetNextResponse(ref OIDDESC, _printerDevice).ToString();
                    // sai do laço do suprimento quando terminar os OIDs
                    if (!OIDDESC.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    {
                        break;
                    }

                    if (supply.Description != null)
                    {
                        // These substitutions happen before the description is stored, so the
                        // marker checks in the second pass see the substituted text.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                        // The row index is the last OID segment (for example, ".6.1.3" gives 3)
                        // and is appended to every column prefix below, so all readings for one
                        // Supply come from the same row.
                        int OIDSuffix = Convert.ToInt32(OIDDESC.Substring(OIDDESC.LastIndexOf(".") + 1));
                        supply.ClientControlID = OIDSuffix.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDSTATUS + OIDSuffix.ToString(), _printerDevice); //suprimento
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDCOLORINDEX + OIDSuffix.ToString(), _printerDevice);
                        // The colour text is looked up by the colorant index read on the previous
                        // line, so that read must come first.
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(OIDCOLOR + supply.ColorantIndex.ToString(), _printerDevice).ToString()); //cor do suprimento
                        supply.Level = SnmpHelper.GetResponseInt32(OIDREMAIN + OIDSuffix.ToString(), _printerDevice); //nível
                        supply.Unit = SnmpHelper.GetResponseInt32(OIDUNIT + OIDSuffix.ToString(), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDUSAGE + OIDSuffix.ToString(), _printerDevice);

                        try
                        {
                            #region Regra de percentual de suprimento
                            // A negative level other than -3 is replaced by a single device-wide
                            // reading, which also becomes StatusRemain.
                            if (supply.Level < 0 && supply.Level != -3)
                            {
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supply.StatusRemain = supply.Level;
                            }

                            // These rules run in order on the possibly replaced Level. A value
                            // above 100 with no positive capacity becomes -3. A value above 100
                            // with a capacity above 100 becomes a percentage, so Level 1500 and
                            // MaxCapacity 6000 give StatusRemain 25.
                            if ((supply.Level > 100) && (supply.MaxCapacity <= 0))
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }
                            //Nova Regra para calcular dentro do host.
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32(((double)supply.Level / (double)supply.MaxCapacity) * 100);
                            }
                            // Unit 19 forces MaxCapacity to -2 whatever the rules above did, and
                            // the final pass then skips CalcStatusSupply for this supply because
                            // its Unit is 19.
                            if (supply.Unit == 19)
                            {
                                supply.MaxCapacity = -2;
                            }
                            #endregion
                        }
                        catch
                        {
                            // A failure in these rules keeps the fields already read and only
                            // marks Level with -999.
                            supply.Level = -999;
                        }
                    }
                }
                catch
                {
                    // A failure anywhere in reading a row ends the whole loop, so later rows are
                    // not read.
                    break;
                }
                // An empty description also ends the loop; a supply is added only after it passes
                // both exit checks.
                if (supply.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(_printerDevice, supply);
            }

            // The second pass reworks each supply in _printerDevice.SuppliesList, rewriting the
            // description into a name plus a bracketed part number, or splitting off a serial
            // number. The branches are tried in order and only the first matching marker is used.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        // With no "(", the part number is the text after the last space, and the
                        // description becomes the text before the first comma followed by the part
                        // number in brackets. For example, "Toner, P/N 12345" gives "12345" and
                        // "Toner (12345)". A description with no comma makes Substring throw,
                        // which the catch turns into an empty part number.
                        int supply_pn = supply.Description.LastIndexOf(" ");
                        int supply_pn_length = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            supply_pn_length = supply.Description.Length - supply_pn;

                            string pn_number = supply.Description.Substring(supply_pn, supply_pn_length).Trim();

                            supply.PartNumber = pn_number;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                // Here the part number runs from 14 characters before the last
                                // space up to the last "(". The continue then skips the part
                                // number cleanup, the capacity table and the status calculation
                                // for this supply.
                                supply_pn = supply_pn - 14;
                                supply_pn_length = supply.Description.LastIndexOf("(");

                                supply.PartNumber = supply.Description.Substring(supply_pn, supply_pn_length - supply_pn).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                supply_pn_length = supply.Description.IndexOf("(") - supply_pn;
                            }
                        }

                        // In the "(" case, execution arrives here with the part number still
                        // unset, and it is then taken from the last space up to the first "(".
                        if (supply.PartNumber.Length == 0)
                        {
                            string pn_number = supply.Description.Substring(supply_pn, supply_pn_length).Trim();

                            supply.PartNumber = pn_number;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";

                            // If none of the listed part numbers appears and the text contains the
                            // brand phrase, the description is replaced by what follows that
                            // phrase and one more character, trimmed.
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1
                            && supply.Description.ToLower().IndexOf("108r00724") == -1
                            && supply.Description.ToLower().IndexOf("108r00725") == -1
                            && supply.Description.ToLower().IndexOf("108r00727") == -1
                            && supply.Description.ToLower().IndexOf("108r00676") == -1
                            && supply.Description.ToLower().IndexOf("109r00754") == -1
                            && supply.Description.ToLower().IndexOf("genuine xerox") > -1)//Bug 270			
                            {
                                supply_pn = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                supply_pn_length = supply.Description.Length - supply_pn;

                                supply.Description = supply.Description.Substring(supply_pn, supply_pn_length).Trim();
                            }
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // "sn" is tested before the "s/n" forms, which do not contain it. The
                        // serial number is the text after "sn", and the description is the text
                        // before it with semicolons turned into spaces.
                        int var = supply.Description.ToLower().IndexOf("sn");

                        supply.SerialNumber = supply.Description.Substring(var + 2);
                        supply.Description = supply.Description.Substring(0, var);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // "s/n:crum" must be tested before plain "s/n", which it contains. The
                        // serial number starts nine characters past the match, one beyond the
                        // eight-character marker.
                        int var = supply.Description.ToLower().IndexOf("s/n:crum");

                        supply.SerialNumber = supply.Description.Substring(var + 9);
                        supply.Description = supply.Description.Substring(0, var);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        int var = supply.Description.ToLower().IndexOf("s/n");

                        // Unlike the branches above, the serial number here keeps the "s/n" marker
                        // itself.
                        supply.SerialNumber = supply.Description.Substring(var);
                        supply.Description = supply.Description.Substring(0, var);
                    }
                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // This parses the same way as the "p/n" branch, except that in the "("
                        // case the part number is set directly and the description is left
                        // unchanged.
                        int supply_pn = supply.Description.LastIndexOf(" ");
                        int supply_pn_length = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            supply_pn_length = supply.Description.Length - supply_pn;

                            string pn_number = supply.Description.Substring(supply_pn, supply_pn_length).Trim();

                            supply.PartNumber = pn_number;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                supply_pn = supply_pn - 14;
                                supply_pn_length = supply.Description.LastIndexOf("(");

                                supply.PartNumber = supply.Description.Substring(supply_pn, supply_pn_length - supply_pn).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                supply_pn_length = supply.Description.IndexOf("(") - supply_pn;
                                supply.PartNumber = supply.Description.Substring(supply_pn, supply_pn_length).Trim();
                            }
                        }
                    }

                    //correção para os modelos 3k e 5k onde o n° está no final da descrição, sem vírgula ou parenteses.
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1
                        && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The part number is the last word, and the description is cut at its
                        // first comma with the part number appended in brackets, without a space.
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }

                    //corrige o número para o DMO Pro Tray 3 do 5230
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // With "(standard capacity)", the part number is the text between the last
                        // space and the last comma; otherwise it is everything after the last
                        // comma.
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();
                        }

                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch
                {
                    // A parse failure clears only PartNumber; any change already made to the
                    // description stays.
                    supply.PartNumber = "";
                }

                // Commas and semicolons are stripped so that the lowercase switch below compares
                // against the bare part number.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

                if (supply.PartNumber.Length > 0)
                {
                    // For this one model, imaging units skip the table, so they keep the capacity
                    // read over SNMP.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" || supply.Type != SupplyType.ImagingUnit)
                    {
                        #region OIDs do suprimento
                        // Matching is on the lowercased part number, so case does not matter, and
                        // a part number that is not listed keeps the capacity read over SNMP.
                        switch (supply.PartNumber.ToLower())
                        {
                            case "108r00668": //cmyk 5230 e 5330
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                supply.MaxCapacity = 3000;
                                break;
                            case "108r00672": //black 5330
                                supply.MaxCapacity = 6000;
                                break;
                            case "108r00688": //belt 5330
                                supply.MaxCapacity = 1000;
                                break;
                            case "108r00723": //cmyk 3325
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                supply.MaxCapacity = 3400;
                                break;
                            case "113r00711": //black 3315,3325,3330|3325,3330
                            case "108r00796":
                            case "108r00675": //black para 3100 e 3150
                                supply.MaxCapacity = 10000;
                                break;
                            case "113r00712": //black 3450
                                supply.MaxCapacity = 19000;
                                break;
                            case "108r00717": //CMYK 6400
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
                            case "113r00736": //black 3315
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                supply.MaxCapacity = 30000;
                                break;
                            case "106r01218": //black 3420
                            case "106r01219": //black 3435
                            case "106r01220": //black 3428
                            case "106r01316": //black 3428
                                supply.MaxCapacity = 12000;
                                break;
                            case "106r01221": //black 3436
                                supply.MaxCapacity = 18000;
                                break;
                            case "115r00055": //CMYK 4150
                            case "115r00056":
                                supply.MaxCapacity = 100000;
                                break;
                            case "115r00059": // black 4150
                                supply.MaxCapacity = 150000;
                                break;
                            case "106r01368": // yellow 4510 black 4510
                                supply.MaxCapacity = 22000;
                                break;
                            case "108r00815": //CMYK 4600
                            case "108r00816":
                                supply.MaxCapacity = 120000;
                                break;
                            case "604k62200"://conjunto de drums 4600
                            case "604k62210":
                                supply.MaxCapacity = 600000;
                                break;
                        }
                        #endregion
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

                // CalcStatusSupply runs only when the capacity is positive and Unit is not 19.
                // Otherwise, a zero capacity with Level above 100 and Unit 7 sets both values to
                // -3, and failing that, a StatusRemain of zero or less is replaced by Level.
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
        #endregion

        #region GetColorantValue
        /// <summary>
        /// Returns the colour whose keyword is found first in the lowercased text, so order
        /// matters. A text containing both "black" and "blue" yields "Black", and any text
        /// containing "red", even inside a longer word, yields "Red" if no earlier keyword matched;
        /// otherwise the result is "NoApply".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
                return "Black";
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            return "NoApply";
        }
        #endregion
    }
}
