/*
 * Builds the device's counter list from SNMP replies and keeps most counters only when a reply
 * parses as an int and is positive. LoadCountersList gathers total, lost, scan, print, fax, copy
 * and per-slot paper counters into a local list and traces several of them. It then replaces
 * _printerDevice.CountersList with that list in one assignment. Only after that are three duplex
 * counters passed to Statistic.AddCounter, unfiltered and outside the local list. The constructor
 * must run first, because it sets both the device and the trace writer used throughout.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    using Business = JalvaTec.tormeTro.Host.Business;

    class BizhubC284e : KonicaStatistics
    {
        /// <summary>
        /// Trace writer for this instance, built from a fixed category string and the device's
        /// AddressName. All of the method's Write calls go through it.
        /// </summary>
        private Host.Business.Tracer.TraceHelper _trace;
        public BizhubC284e(PrinterDevice printerDevice)
        {
            this._trace = new JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Collects every counter that passes its checks. At the end it becomes the device's
            // CountersList and replaces the list the device held before.
            List<JalvaTec.tormeTro.Host.Business.Counters.Counter> lstC = new List<Business.Counters.Counter>();
            // One shared out slot for every TryParse. When a parse fails, TryParse sets it to 0,
            // so the following positive check skips the value and nothing carries over from an
            // earlier read.
            int totalValue = 0;
            //Total Impressions
            Business.Counters.Counter c = new Business.Counters.Counter(Business.Counters.CounterType.counterTotalDeviceImpressions);
            // Each reply is turned into text and parsed. A reply that is not an int is skipped,
            // and a zero is skipped as well. The grand total comes from the inherited OIDGeneral
            // and has no mono or color split.
            if (int.TryParse(SnmpHelper.GetResponse(this.OIDGeneral, _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Total = totalValue;
                    lstC.Add(c);
                }
            }

           
            //Total duplex contabilizado como impressões mono e coloridas;
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinterLostImpressions);
            // Total, Mono and Color come from three separate reads, and each is kept only if
            // positive. The counter is added only when Total is positive, so Mono or Color values
            // are dropped whenever Total is not.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Total = totalValue;
                    
                }
            }
            //Duplex Mono
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(),
               out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Mono = totalValue;
                    
                }
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(),
               out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Color = totalValue;
                }
            }

            if (c.Total > 0)
            {
                lstC.Add(c);
                _trace.Write("Contador Duplex: " + c.Total.ToString());
            }




            //Scan
            bool hassScan = false;
            // hassScan records whether any of the three destination-specific scan counters is
            // positive. The general scanned counter is read only when none of them is, so the two
            // kinds are never listed together.
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterScanToCopy);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    hassScan = true;
                    c.Total = totalValue;
                    lstC.Add(c);
                    _trace.Write("Contador Scan ScanToCopy: " + c.Total.ToString());
                }
            }
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterScanToFax);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    hassScan = true;
                    c.Total = totalValue;
                    lstC.Add(c);
                    _trace.Write("Contador Scan ScanToFax: " + c.Total.ToString());
                }
            }
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterScanToStorage);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    hassScan = true;
                    c.Total = totalValue;
                    lstC.Add(c);
                    _trace.Write("Contador Scan ScanToStorage: " + c.Total.ToString());
                }
            }
            // Fallback: when no destination counter was positive, a single general scan total is
            // used instead, under the same parse and positive checks.
            if (!hassScan)
            {
                c = new Business.Counters.Counter(Business.Counters.CounterType.counterScanned);
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out totalValue))
                {
                    if (totalValue > 0)
                    {
                        c.Total = totalValue;
                        lstC.Add(c);
                        _trace.Write("Contador Scan geral: " + c.Total.ToString());

                    }
                }
            }
            //Print

            c = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognized);
            // Total sums the positive values of four reads. Color sums the last three of them, and
            // Mono is derived further down.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out totalValue))
            {
                if(totalValue > 0)
                    c.Total = totalValue;

            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(),
                out totalValue))
            {
                if(totalValue > 0)
                c.Total += totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(),
              out totalValue))
            {
                if(totalValue > 0)
                    c.Total += totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(),
              out totalValue))
            {
                if(totalValue > 0)
                    c.Total += totalValue;
            }

            // These re-read the same three OIDs already added to Total, this time accumulating
            // into Color.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(),
                out totalValue))
            {
                if(totalValue > 0)
                    c.Color = totalValue;

            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(),
              out totalValue))
            {
                if(totalValue > 0)
                    c.Color += totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(),
             out totalValue))
            {
                if(totalValue > 0)
                    c.Color += totalValue;
            }
            // Mono is derived, not read: with reads of 1000, 200, 30 and 40, Total is 1270, Color
            // is 270 and Mono is 1000. The counter is listed only when Total is positive.
            c.Mono = c.Total - c.Color;
            if (c.Total > 0)
            {
                lstC.Add(c);
                _trace.Write("Contador Print: " + c.Total.ToString());
            }
           
           
            //Fax

            c = new Business.Counters.Counter(Business.Counters.CounterType.counterFaxSent);
            // Fax sent and fax received are single totals, each listed only when its read parses
            // and is positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                    c.Total = totalValue;

            }
            if (c.Total > 0)
            {
                lstC.Add(c);
                _trace.Write("Contador FaxSent: " + c.Total.ToString());
            }
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterFaxReceived);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                    c.Total = totalValue;

            }
            if (c.Total > 0)
            {
                lstC.Add(c);
                _trace.Write("Contador FaxReceived: " + c.Total.ToString());
            }


            //Copy


            var c4Color = new Business.Counters.Counter(Business.Counters.CounterType.counterCopied4Color);
            // c1Color and c4Color each take one read of the copy group on their own (the .3.1 and
            // .4.1 entries). They are listed as separate counters after the main one, each only
            // when positive.
            var c1Color = new Business.Counters.Counter(Business.Counters.CounterType.counterCopied1Color);

            // This counter is typed counterPrinted even though its trace label is "Contador Copy".
            // Its Total sums four reads and its Color sums the last three.
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinted);

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                    c.Total = totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                    c.Total += totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Total += totalValue;
                    c1Color.Total = totalValue;
                }
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out totalValue))
            {
                if (totalValue > 0)
                {
                    c.Total += totalValue;
                    c4Color.Total = totalValue;
                }
            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(),
                out totalValue))
            {
                if (totalValue > 0)
                    c.Color = totalValue;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(),
                out totalValue))
            {
                // These two additions have no positive check. A failed parse adds the 0 that
                // TryParse leaves, and any other parsed value is added whatever its sign.
                c.Color += totalValue;
            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(),
                out totalValue))
            {
                c.Color += totalValue;
            }

            // Worked example: reads of 500, 100, 20 and 30 give Total 650, Color 150 and Mono 500,
            // with c1Color 20 and c4Color 30.
            c.Mono = c.Total - c.Color;
            if (c.Total > 0)
            {
                lstC.Add(c);
                _trace.Write("Contador Copy: " + c.Total.ToString());
            }
            if (c1Color.Total > 0)
                lstC.Add(c1Color);

            if (c4Color.Total > 0)
                lstC.Add(c4Color);


            //Paper Counters

            this._trace.Write("Iniciando contadores de papel..");
            // Walks ten paper slots by their trailing index. Each slot's type code is read from
            // the .4.1.4.1 branch and its count from the .4.1.5.1 branch with the same index.
            for (int page = 1; page <= 10; ++page)
            {

                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                {
                    // The type code is matched as a string. A code with no case label falls
                    // through the switch, and that slot adds nothing. If two slots report the same
                    // code, two separate counters of the same type are listed.
                    switch (totalValue.ToString())
                    {
                        case "1":
                            //Print Counts
                            //Dual Direct
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintPaperA4Double);
                            // Inside each case, totalValue is overwritten by the slot's count
                            // after the switch has already taken its value. The case label only
                            // decides which CounterType the count is filed under, and the count is
                            // listed only if positive.
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "260":
                            //Print Counts
                            //Duplex A3
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintPaperA3);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "259":
                            //Print Counts
                            //Duplex A4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintPaperA4);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "261":
                            //Print Counts
                            //Duplex A5
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintPaperA5);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "516":
                            //photo printpapers
                            //Photo 10x15
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPhotoPrintPaperA6);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "517":
                            //photo printpapers
                            //Photo 9x13
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPhotoPrintPaperA5);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "1541":
                            //Label pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaperA4);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "1540":
                            //Label pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaperA3);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "1551":
                            //Label pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaperA2);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "1547":
                            //Label pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaperA1);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                        case "1559":
                            //Envelope pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaper6X9);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                       
                        case "1553":
                            //Label pg1,pg2,pg3,pg4
                            c = new Business.Counters.Counter(Business.Counters.CounterType.counterLabelPrintPaperLetter);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + page.ToString(), _printerDevice).ToString(), out totalValue))
                            {
                                c.Total = totalValue;
                                if (c.Total > 0)
                                {
                                    lstC.Add(c);
                                }
                            }
                            break;
                 
                    }
                }

            }
            this._trace.Write("terminou contadores de papel");
            // This assignment replaces the device's list with everything gathered above. The
            // AddCounter calls below run afterwards, so they act on the device as it stands after
            // this assignment, not on lstC.
            this._printerDevice.CountersList = lstC;

            //Colors Counters
            c = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognizedDuplex);
            // These reads use GetResponseInt32 with no positive check, so the counters are passed
            // on even when zero. Total is the sum of the two parts: a Mono of 40 and a Color of 10
            // give 50.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintedDuplex);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Business.Counters.Counter(Business.Counters.CounterType.counterScannedDuplex);
            // Scanned duplex carries only a Total here, with no mono or color part.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }
    }
}
