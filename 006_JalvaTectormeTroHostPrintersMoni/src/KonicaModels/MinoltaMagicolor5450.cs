/*
 * Builds the full counter list for this model from individual SNMP reads and publishes it through
 * _printerDevice.CountersList in one assignment at the end. Every reading goes through
 * Int32.TryParse, and most count only when positive, so failed or non-numeric responses leave a
 * counter without that contribution. After the first TotalPages counter, which is always added,
 * each counter enters the list only when its Total is above zero. One shared intTest variable
 * carries each parse result, and several duplex counters take their value from whatever a previous
 * parse left in it.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Infraestructure;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Only LoadCountersList is specialised here; the rest of the behaviour is inherited from
    /// KonicaStatistics.
    /// </summary>
    public class MinoltaMagicolor5450 : KonicaStatistics
    {
        public MinoltaMagicolor5450(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The list is built locally and assigned only at the end, so an exception part-way
            // through leaves the device's previous list untouched.
            var _countersList = new List<Counter>();

            // Int32.TryParse sets intTest to 0 when parsing fails, which matters wherever intTest
            // is read after a parse without checking its result.
            int intTest;

            Counter totalCounter = new Counter(CounterType.TotalPages);

            // TotalPages is added even when this read fails or is not positive; in that case its
            // Total is simply left unset.
            if (Int32.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out intTest) 
                && intTest > 0)
                totalCounter.Total = intTest;

            _countersList.Add(totalCounter);

            // Print Output
            totalCounter = new Counter(CounterType.PrintedPages);

            // Black/White Integral
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Mono = intTest;
            // Each pair of reads is combined into one field: the first assigns and the second
            // adds, e.g. readings 1200 and 300 give Mono 1500.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Mono += intTest;

            // Monocolor
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color = intTest;
            // From here every positive reading is added to Color, so it ends as the sum of up to
            // six values across the Monocolor, Bichromatic/Trichromatic and Custom Color 1 rows.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;

            // Bichromatic/Trichromatic
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;

            // Custom Color 1
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;

            // Total is computed from the parts rather than read, e.g. Mono 1500 and Color 700 give
            // 2200, and the counter is dropped when that sum is not positive.
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            // Local Prints

            totalCounter = new Counter(CounterType.localPrintedPages);

            // Total, Mono and Color are read independently here, so Total is not checked against
            // Mono plus Color, and the counter is kept or dropped by Total alone.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Mono = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color = intTest;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            // allentryflag records whether any of the three detailed scan counters was found; only
            // if none was is the scannedLocalPages fallback read.
            bool allentryflag = false;

            totalCounter = new Counter(CounterType.totalScannedPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out intTest)
                && intTest > 0)
            {
                allentryflag = true;
                // These scan counters take the parsed number as their total and are added only when
                // it is positive.
                totalCounter.Total = intTest;
                _countersList.Add(totalCounter);
            }
            totalCounter = new Counter(CounterType.scannedColorPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out intTest)
                && intTest > 0)
            {
                allentryflag = true;
                totalCounter.Total = intTest;
                _countersList.Add(totalCounter);
            }

            totalCounter = new Counter(CounterType.scannedBWPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out intTest)
                && intTest > 0)
            {
                allentryflag = true;
                totalCounter.Total = intTest;
                _countersList.Add(totalCounter);
            }

            // The single local scan total is used only when none of the three detailed scan
            // counters was reported, so both sources never appear together.
            if (!allentryflag)
            {
                totalCounter = new Counter(CounterType.scannedLocalPages);

                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out intTest)
                    && intTest > 0)
                {
                    totalCounter.Total = intTest;
                    _countersList.Add(totalCounter);
                }
            }

            // These two duplex counters are filled as side effects of the fax reads below and
            // appended only near the end, after the Copy counter.
            var totalDuplex = new Counter(CounterType.totalDuplexMonoColorPages);
            var totalDuplexColor = new Counter(CounterType.totalDuplexColorPages);

            // Total sums the positive .2-suffixed readings of rows 1 to 4; Color then re-reads
            // rows 2 to 4 and Mono is the remainder.
            totalCounter = new Counter(CounterType.TotalFaxPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total += intTest;

            // totalDuplex takes whatever the row-2 parse left in intTest: its value when it
            // parsed, even if not positive, or 0 when it did not.
            totalDuplex.Total = intTest;

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total += intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total += intTest;

            // Likewise totalDuplexColor takes the row-4 parse result still held in intTest rather
            // than a read of its own.
            totalDuplexColor.Total = intTest;

            // Color repeats the row 2 to 4 reads instead of reusing the values above, costing
            // three more SNMP requests.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color = intTest;

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color += intTest;

            // Mono is derived, e.g. rows 100, 20, 5 and 3 give Total 128, Color 28 and Mono 100,
            // which equals the row-1 reading whenever all four rows parsed as positive.
            totalCounter.Mono = totalCounter.Total - totalCounter.Color;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            // copiedDuplexPages and scannedDuplexPages read index 1 of the same two entries whose
            // index 0 fed scannedColorPages and scannedBWPages above.
            totalCounter = new Counter(CounterType.copiedDuplexPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total = intTest;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            totalCounter = new Counter(CounterType.scannedDuplexPages);

            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total = intTest;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            // These three counters are filled as side effects of the Copy reads below;
            // totalDuplexBW is set only inside the positive branch, while the two scan-duplex ones
            // take intTest whatever the parse gave.
            var totalDuplexBW = new Counter(CounterType.totalDuplexBWPages);
            var totalScanDup = new Counter(CounterType.scannedDuplexColorPages);
            var totalScanDupBW = new Counter(CounterType.scannedDuplexBWPages);

            // The index-1 column holds the copy pages, so it is listed as its own Copy counter
            // beside the index-2 one above.
            totalCounter = new Counter(CounterType.Copy);

            // Copy Total sums the positive .1-suffixed readings of rows 1 to 4, the same pattern
            // as the fax block on the other column.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
            {
                totalCounter.Total += intTest;
                totalDuplexBW.Total = intTest;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total += intTest;
            // Assigned outside the if, so totalScanDupBW gets the row-3 result even when it is
            // zero or negative, or 0 when the parse failed.
            totalScanDupBW.Total = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Total += intTest;
            // Same for totalScanDup with the row-4 result.
            totalScanDup.Total = intTest;
            // Color re-reads rows 2 to 4; the last two reads add their value without requiring it
            // to be positive.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out intTest)
                && intTest > 0)
                totalCounter.Color = intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out intTest))
                totalCounter.Color += intTest;
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out intTest))
                totalCounter.Color += intTest;
            // Mono is the remainder, e.g. rows 50, 10, 4 and 2 give Total 66, Color 16 and Mono
            // 50.
            totalCounter.Mono = totalCounter.Total - totalCounter.Color;

            if (totalCounter.Total > 0)
                _countersList.Add(totalCounter);

            // The side-effect counters are appended last, each only when positive, so they follow
            // the Copy counter in the list.
            if (totalDuplex.Total > 0)
                _countersList.Add(totalDuplex);

            if (totalDuplexColor.Total > 0)
                _countersList.Add(totalDuplexColor);

            if (totalScanDupBW.Total > 0)
                _countersList.Add(totalScanDupBW);

            if (totalScanDup.Total > 0)
                _countersList.Add(totalScanDup);

            // Walks rows 1 to 10 of a table whose .4.1.4.1.i entry holds a numeric code and
            // .4.1.5.1.i the matching count; each listed code picks a counter type, and unparsable
            // or unlisted codes are skipped.
            for (int i = 1; i <= 10; i++)
            {
                var Codigo = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i.ToString(), _printerDevice).ToString();
                if (Int32.TryParse(Codigo, out intTest))
                {
                    // The switch works on the code's string form; intTest is then overwritten by
                    // the count read inside the case, which does not affect the branch already
                    // chosen.
                    switch (intTest.ToString())
                    {
                        case "1":

                            totalCounter = new Counter(CounterType.blackBandsPages);

                            // Unlike the fixed reads above, the count is taken without a positive
                            // check and kept only if Total ends above zero.
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "260":

                            totalCounter = new Counter(CounterType.nonPrinted_A3Pages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "259":

                            totalCounter = new Counter(CounterType.nonPrinted_A4Pages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "261":

                            totalCounter = new Counter(CounterType.nonPrinted_A5Volume);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;
                        case "516":

                            totalCounter = new Counter(CounterType.largeMediaPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }

                            break;

                        case "517":

                            totalCounter = new Counter(CounterType.disabled_);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1541":

                            totalCounter = new Counter(CounterType.FaxPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                // The counter is newly created, so += here gives the same result
                                // as the plain assignment used in the other cases.
                                totalCounter.Total += intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1540":

                            // This PrintedPages counter is a separate object from the one built
                            // from the Print Output reads, so the list can then hold two counters
                            // of that type.
                            totalCounter = new Counter(CounterType.PrintedPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total += intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1551":

                            totalCounter = new Counter(CounterType.CopiedPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1547":

                            totalCounter = new Counter(CounterType.ScannedPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1559":

                            totalCounter = new Counter(CounterType.eMailPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;

                        case "1553":

                            totalCounter = new Counter(CounterType.duplicatedPages);

                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out intTest)) 
                            {
                                totalCounter.Total = intTest;
                                if (totalCounter.Total > 0)
                                    _countersList.Add(totalCounter);
                            }
                            break;
                    }
                }
            }

            // Replaces the device's list outright; nothing from an earlier call is merged, so
            // counters not found this time disappear.
            _printerDevice.CountersList = _countersList;
        }
    }
}
