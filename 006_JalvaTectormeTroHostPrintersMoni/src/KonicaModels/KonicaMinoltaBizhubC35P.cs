/*
 * Reads a Konica Minolta device's usage counters over SNMP and replaces the device's counter list
 * with the result. A single method queries fixed OIDs one by one, parses each reply as an integer
 * and folds the values into Counter objects, some summed from several leaves. After that, a loop
 * reads ten rows of a table, taking a type code from one column and a value from the same row of
 * another. A counter is appended only when its guard passes. The list is assigned to the device
 * once, at the end.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Model-specific counter reader. Unlike the other Konica models, it builds its whole list
    /// itself rather than starting from a shared engine.
    /// </summary>
    class KonicaMinoltaBizhubC35P : KonicaStatistics
    {
        /// <summary>
        /// Keeps the device that every SNMP query in this class targets and whose CountersList is
        /// replaced at the end of LoadCountersList.
        /// </summary>
        public KonicaMinoltaBizhubC35P(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            List<Counter> counterList = new List<Counter>();
            // Shared by every parse below. Int32.TryParse sets it to 0 when a reply is not
            // numeric, so a failed read never carries an earlier value forward.
            int counterValue = 0;

            // Meters is appended whether or not the parse succeeds or the value is positive, so it
            // is always the first entry in the list.
            Counter counter = new Counter(CounterType.Meters);
            if (Int32.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Total = counterValue;
            }
            counterList.Add(counter);

            // Mono is the sum of two leaves and Color the sum of six. A reply that is non-numeric
            // or not above zero is skipped rather than added. For example, replies 100 and 50 give
            // Mono 150, and replies 10, 0, 5, "x", 0 and 2 give Color 17.
            counter = new Counter(CounterType.Impressao);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Mono = counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Mono += counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color = counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color += counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color += counterValue; ;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.2", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color += counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color += counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color += counterValue;
            }
            // Any Total set earlier is overwritten by Mono plus Color. Mono 150 and Color 17 give
            // 167, and the counter is kept only because 167 is above zero.
            counter.Total = counter.Mono + counter.Color;
            if (counter.Total > 0)
            {
                counterList.Add(counter);
            }

            // Total comes from its own leaf and is the only value that decides inclusion. Mono and
            // Color are stored alongside it without being summed into it. If the Total leaf is
            // unreadable but Mono reads 40, the counter is dropped.
            counter = new Counter(CounterType.Scanner);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Total = counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Mono = counterValue;
            }
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Color = counterValue;
            }
            if (counter.Total > 0)
            {
                counterList.Add(counter);
            }

            // Records whether any page-size scanner counter was found. If one was, the
            // Scanner_Total fallback further down is not read.
            Boolean hasScannerPaper = false;
            counter = new Counter(CounterType.Scanner_OnePage);
            // The counter is appended with no value assigned; the reply only decides whether it
            // appears. A reply of 20 adds Scanner_OnePage and also suppresses Scanner_Total.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                hasScannerPaper = true;
                counterList.Add(counter);
            }

            counter = new Counter(CounterType.Scanner_DoublePage);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                hasScannerPaper = true;
                counterList.Add(counter);
            }

            counter = new Counter(CounterType.Scanner_FullPage);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                hasScannerPaper = true;
                counterList.Add(counter);
            }

            // Reached only when none of the three page-size leaves returned a positive number. The
            // Scanner_Total leaf must itself be positive to be appended.
            if (!hasScannerPaper)
            {
                counter = new Counter(CounterType.Scanner_Total);
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out counterValue) && counterValue > 0)
                {
                    counter.Total = counterValue;
                    counterList.Add(counter);
                }
            }

            // The double-page and full-page print counters follow the same pattern: a positive
            // reply becomes Total, and a Total not above zero leaves the counter out.
            counter = new Counter(CounterType.Impressao_DoublePage);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Total = counterValue;
            }
            if (counter.Total > 0)
            {
                counterList.Add(counter);
            }

            counter = new Counter(CounterType.Impressao_FullPage);
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out counterValue) && counterValue > 0)
            {
                counter.Total = counterValue;
            }
            if (counter.Total > 0)
            {
                counterList.Add(counter);
            }

            // GetResponseInt32 is used here instead of TryParse, so there is no per-leaf guard and
            // only the sum decides inclusion. Mono 300 and Color 0 give Total 300, which is added.
            Counter counterMonoAndColor = new Counter(CounterType.Impressao_MonoAndColor);
            counterMonoAndColor.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counterMonoAndColor.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counterMonoAndColor.Total = counterMonoAndColor.Mono + counterMonoAndColor.Color;
            if (counterMonoAndColor.Total > 0)
            {
                counterList.Add(counterMonoAndColor);
            }

            // Walks rows 1 to 10 of a table. The code at …4.1.4.1.index selects the counter type,
            // and the value is read from …4.1.5.1.index in the same row. For example, if row 3
            // returns 259, the value at …5.1.3 becomes a PrinterCount_Link_Black counter.
            for (int index = 1; index <= 10; index++)
            {
                // A row whose type code is not numeric is skipped entirely. A numeric code with no
                // matching case below also adds nothing.
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                {
                    // The switch is on the parsed integer turned back into a string, so replies
                    // such as " 260" or "0260" are normalised to "260" before matching.
                    switch (counterValue.ToString())
                    {
                        case "1":
                            counter = new Counter(CounterType.ScannerCount_Toner);
                            // counterValue is reused for the row's value, overwriting the type
                            // code after the case has been chosen. The parse has no positive
                            // check, but the Total > 0 test still drops zero or negative rows.
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "260":
                            counter = new Counter(CounterType.PrinterCount_Link_Colour);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "259":
                            counter = new Counter(CounterType.PrinterCount_Link_Black);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "261":
                            counter = new Counter(CounterType.PrinterCount_Secured_Colour);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "516":
                            counter = new Counter(CounterType.PrinterCount_Secured_Black);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "517":
                            counter = new Counter(CounterType.PrinterCount_Secured_Monochromatic);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1541":
                            counter = new Counter(CounterType.PrinterCount_CopyJob_Colour);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total += counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1540":
                            // This Impressao counter carries only Total and is separate from the
                            // one built from the mono and colour leaves. If both pass their
                            // checks, the list holds two Impressao entries.
                            counter = new Counter(CounterType.Impressao);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total += counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1551":
                            counter = new Counter(CounterType.Printer_CopyJob_Colour);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1547":
                            counter = new Counter(CounterType.Printer_CopyJob_Monochrome);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1559":
                            counter = new Counter(CounterType.PrinterScan_Link_PrivatePage);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                        case "1553":
                            counter = new Counter(CounterType.Scanner_CopyJob_Monochrome);
                            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + index.ToString(), _printerDevice).ToString(), out counterValue))
                            {
                                counter.Total = counterValue;
                                if (counter.Total > 0)
                                {
                                    counterList.Add(counter);
                                }
                            }
                            break;
                    }
                }
            }

            // The whole list is assigned in one step, replacing any counters the device held
            // before this call.
            this._printerDevice.CountersList = counterList;
        }

    }
}
