/*
 * Builds a color device's counter list from SNMP readings. Each reply from SnmpHelper.GetResponse
 * is turned into a string and parsed as an int. LoadCountersList groups the readings into Counter
 * objects: total, mono/color, duplex, scan, print, fax, copy and per-paper-size counts. It logs
 * most of them through a per-device trace and finally replaces the device's CountersList with the
 * collected list. Every counter except the general total is kept only when its total is positive.
 * Supply loading is left to the inherited KonicaStatistics logic.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.OID.Helpers;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.OID.Core.Model;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Classe com as integrações color.
    /// </summary>
    public class KonicaColor : KonicaStatistics
    {
        /// <summary>
        /// Created per instance in the constructor and bound to the device's AddressName, so every
        /// message written by LoadCountersList is tagged with its device.
        /// </summary>
        TraceHelper _trace;

        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which every SNMP query in this
        /// class targets. A null device fails here already, because its AddressName is read for the
        /// trace.
        /// </summary>
        public KonicaColor(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Every reading follows one pattern: the reply is parsed, and a failed parse sets result
        /// to 0. Most reads also skip values that are not positive, so a missing or bad reading
        /// adds nothing. The single variable result is shared by all reads, which matters wherever
        /// it is used after an if block.
        /// </summary>
        public override void LoadCountersList()
        {
            List<Counter> lCounters = new List<Counter>();
            int result = 0;
            Counter cTemp;
            // The general counter is added to the list unconditionally, even when its read fails
            // or is not positive, so the list always starts with a Total entry.
            cTemp = new Counter(CounterType.Total);

            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }

            _trace.Write( "Contador geral: " + cTemp.Total.ToString());

            lCounters.Add(cTemp);

            // Mono sums two readings and Color sums six, and Total is then rebuilt as Mono +
            // Color. Example: mono readings of 100 and 20 and six color readings of 5 each give
            // Mono 120, Color 30, Total 150.
            cTemp = new Counter(CounterType.Mono);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Mono = result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Mono += result;
            }

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color = result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }

            cTemp.Total = cTemp.Mono + cTemp.Color;

            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador A3AndBiggerSizes: " + cTemp.Total.ToString());
            }

            // Only the single reading here sets Total. The mono and color parts below do not feed
            // it, so the duplex counter is dropped when that reading is missing, even if both
            // parts are positive.
            cTemp = new Counter(CounterType.Duplex);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Mono = result;
            }

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color = result;
            }

            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador Duplex: " + cTemp.Total.ToString());
            }

            // Becomes true when any of the three specific scan counters is positive. The general
            // scan reading below is only a fallback for when none of them is.
            bool IsThereScanToX = false;
            cTemp = new Counter(CounterType.ScanToCopy);
            // Each specific scan counter is appended as soon as its reading is positive, in the
            // order ScanToCopy, ScanToFax, ScanTo.
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out result) && result > 0)
            {
                IsThereScanToX = true;
                cTemp.Total = result;
                lCounters.Add(cTemp);
                _trace.Write("Contador Scan ScanToCopy: " + cTemp.Total.ToString());
            }

            cTemp = new Counter(CounterType.ScanToFax);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out result) && result > 0)
            {
                IsThereScanToX = true;
                cTemp.Total = result;
                lCounters.Add(cTemp);
                _trace.Write("Contador Scan ScanToFax: " + cTemp.Total.ToString());
            }

            cTemp = new Counter(CounterType.ScanTo);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out result) && result > 0)
            {
                IsThereScanToX = true;
                cTemp.Total = result;
                lCounters.Add(cTemp);
                _trace.Write("Contador Scan ScanToStorage: " + cTemp.Total.ToString());
            }

            // Only one scan view reaches the list: either the specific ScanTo counters, or the
            // general Scan counter when none of them was found.
            if (!IsThereScanToX)
            {
                cTemp = new Counter(CounterType.Scan);
                if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out result) && result > 0)
                {
                    cTemp.Total = result;

                    lCounters.Add(cTemp);
                    _trace.Write("Contador Scan geral: " + cTemp.Total.ToString());
                }
            }

            #region Fax colors
            // These two side totals are filled during the print reads below but are appended near
            // the end, after the copy counter.
            Counter ColorFaxTransTotal = new Counter(CounterType.ColorFaxTransTotal);
            Counter MonoFaxTransTotal = new Counter(CounterType.MonoFaxTransTotal);
            // Print Total sums four readings and Color sums the last three of them, and Mono is
            // the difference. Example: readings 100, 40, 10 and 5 give Total 155, Color 55 and
            // Mono 100.
            cTemp = new Counter(CounterType.Print);

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
            }
            
            // Assigned outside the positive check, so it takes whatever result holds after the
            // preceding parse: the parsed value, even zero or negative, or 0 if the parse failed.
            ColorFaxTransTotal.Total = result;

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
            }
            // Likewise taken from result as left by the fourth print read, with the same
            // parsed-value-or-0 rule.
            MonoFaxTransTotal.Total = result;
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color = result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color += result;
            }

            // Derived rather than read, so when all four reads succeed with positive values, Mono
            // equals the first print reading.
            cTemp.Mono = cTemp.Total - cTemp.Color;

            // Whether Print is kept depends only on its Total, never on Mono or Color alone.
            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador Print: " + cTemp.Total.ToString());
            }

            #endregion

            #region Fax
            // Sent and received fax counters each come from one reading and are kept only when
            // positive.
            cTemp = new Counter(CounterType.sendFax);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }

            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador FaxSent: " + cTemp.Total.ToString());
            }

            cTemp = new Counter(CounterType.RetrieveFax);
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }

            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador FaxReceived: " + cTemp.Total.ToString());
            }

            #endregion

            #region Copy colors
            // These three are filled as side effects of the copy reads. Only ColorCopyTotal is set
            // inside a positive check; the other two take result as the preceding parse left it.
            Counter ColorCopyTotal = new Counter(CounterType.ColorCopyTotal);
            Counter ColorCopyBlack = new Counter(CounterType.ColorCopyBlack);
            Counter MonoCopyTotal = new Counter(CounterType.MonoCopyTotal);

            // Copy mirrors Print: Total sums four readings, Color the last three, and Mono the
            // difference. Example: readings 200, 30, 20 and 10 give Total 260, Color 60 and Mono
            // 200.
            cTemp = new Counter(CounterType.Copy);

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total = result;
            }

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
                ColorCopyTotal.Total = result;
            }

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
            }
            MonoCopyTotal.Total = result;

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Total += result;
            }
            ColorCopyBlack.Total = result;

            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out result) && result > 0)
            {
                cTemp.Color = result;
            }
            // Unlike the first copy color read, this read and the next add any successfully parsed
            // value, so a zero or negative reply is added as it is.
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out result))
            {
                cTemp.Color += result;
            }
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out result))
            {
                cTemp.Color += result;
            }

            cTemp.Mono = cTemp.Total - cTemp.Color;

            if (cTemp.Total > 0)
            {
                lCounters.Add(cTemp);
                _trace.Write("Contador Copy: " + cTemp.Total.ToString());
            }

            // The fax and copy side totals are appended after Copy in a fixed order, each only
            // when positive.
            if (ColorFaxTransTotal.Total > 0)
            {
                lCounters.Add(ColorFaxTransTotal);
            }

            if (MonoFaxTransTotal.Total > 0)
            {
                lCounters.Add(MonoFaxTransTotal);
            }

            if (ColorCopyTotal.Total > 0)
            {
                lCounters.Add(ColorCopyTotal);
            }
            if (MonoCopyTotal.Total > 0)
            {
                lCounters.Add(MonoCopyTotal);
            }
            if (ColorCopyBlack.Total > 0)
            {
                lCounters.Add(ColorCopyBlack);
            }

            #endregion

            // Paper counters are found by slot. For each slot the device reports a type code, the
            // code picks the CounterType, and the slot's count is then read from the same index of
            // a second table.
            _trace.Write("Iniciando contadores de papel..");

            // Slots 1 to 10 are probed. A slot whose reply does not parse, or whose code matches
            // no case, is skipped. Two slots with the same code each add their own counter, so a
            // type can appear twice.
            for (int i = 1; i <= 10; i++)
            {
                if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i.ToString(), _printerDevice).ToString(), out result))
                {
                    // The switch value is fixed at this point, so reusing result for the slot's
                    // count inside each case does not change which case runs.
                    switch (result.ToString())
                    {
                        // Code 1 is counted as staples rather than as a paper size, but its count
                        // comes from the same table.
                        case "1":

                            cTemp = new Counter(CounterType.StapleCount);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }

                            break;

                        case "260":

                            // == Paper 11"x17" ==
                            cTemp = new Counter(CounterType.Tabloid);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "259":

                            // == Paper A3" ==
                            cTemp = new Counter(CounterType.A3);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "261":

                            // == Paper 8.5" x 11" ==
                            cTemp = new Counter(CounterType.Letter);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "516":

                            // == Paper Ledger A3 11"x17" ==
                            cTemp = new Counter(CounterType.LedgerA3);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "517":

                            // == Paper A4" ==
                            cTemp = new Counter(CounterType.A4);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        // Legal and FullSize use += on a freshly created Counter, so their value
                        // is the Counter's initial Total plus the reading.
                        case "1541":

                            // == Paper Legal 8.5" x 14" ==
                            cTemp = new Counter(CounterType.Legal);
                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total += result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "1540":

                            // == Paper Full Size 12.6" x 18.0" == 32 x 45.6 cm
                            cTemp = new Counter(CounterType.FullSize);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total += result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "1551":

                            // == Paper Other ==
                            cTemp = new Counter(CounterType.Other);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "1547":

                            // == Paper 30" x 42" ==
                            cTemp = new Counter(CounterType.Paper30x42);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "1559":

                            // == Paper 24" x 36" ==
                            cTemp = new Counter(CounterType.Paper24x36);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }
                            }
                            break;

                        case "1553":
                            // == Paper B4" ==
                            cTemp = new Counter(CounterType.PaperB4);

                            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out result))
                            {
                                cTemp.Total = result;

                                if (cTemp.Total > 0)
                                {
                                    lCounters.Add(cTemp);
                                }

                            }
                            break;
                    }
                }
            }
            _trace.Write("terminou contadores de papel, retornndo lista..");

            // Replaces the device's list as a whole, so only this call's readings remain
            // afterwards.
            _printerDevice.CountersList = lCounters;

        }

        /// <summary>
        /// No model-specific supply handling; the call only forwards to KonicaStatistics.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
