/*
 * Reads a printer's usage counters over SNMP and registers each one with Statistic.AddCounter
 * under the device held in the inherited _printerDevice field. LoadCountersList first reads the
 * general counter and a set of fixed totals. It then reads three A3 counters and queries a
 * page-count value only when AddCounter returned false for all three. Next it sums four readings
 * each into all-prints and all-copies. Last, it walks ten table rows and turns each recognised
 * type code into a typed counter. Supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class Minolta282 : KonicaStatistics
    {
        public Minolta282(PrinterDevice printerDevice)
        {
            // Stores the device in the inherited field that every SNMP query and every AddCounter
            // call below reads, so it has to be set before LoadCountersList or LoadSuppliesList
            // runs.
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Counters are registered in a fixed order, one AddCounter call per reading, except the
        /// page-count fallback, which may register nothing.
        /// </summary>
        public override void LoadCountersList()
        {
            // One variable is reused, but every counter is a new Counter object, so a counter
            // already handed to AddCounter is not changed by later assignments to this variable.
            Counter cnoCounter = null;
            int nCounter = 0;
            bool bHasPageCount = false;

            cnoCounter = new Counter(CounterType.ANY);
            // The OID for the ANY counter comes from the base class's OIDGeneral rather than being
            // written here, so it is shared by every model that uses it.
            cnoCounter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //Total Printed and Copied
            cnoCounter = new Counter(CounterType.Other);
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //Ttoal Print Mono, Total Copy Mono
            cnoCounter = new Counter(CounterType.BLACK_COPY);
            // The chained assignment stores the same reading in both Total and Mono.
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.BLACK_PRINT);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.COLOR_COPY);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.COLOR_PRINT);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32("1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", this._printerDevice);

            Statistic.AddCounter(this._printerDevice, cnoCounter);

            // The flag becomes true when AddCounter returns true for any of the three A3 counters;
            // only if all three calls return false is the page-count fallback tried.
            bHasPageCount = false;

            cnoCounter = new Counter(CounterType.PRINT_A3);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            cnoCounter = new Counter(CounterType.PRINT_A3_COLOR);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            cnoCounter = new Counter(CounterType.PRINT_DUPLEX_A3_COLOR);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            if (!bHasPageCount)
            {
                int tmpPageCount = 0;
                cnoCounter = new Counter(CounterType.PageCount);
                // The raw response is turned into text and parsed, and a PageCount counter is
                // added only when it parses as an integer greater than zero; a zero, negative or
                // non-numeric reply adds no PageCount counter at all.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", this._printerDevice).ToString(), out tmpPageCount) && tmpPageCount > 0)
                {
                    cnoCounter.Total = tmpPageCount;
                    Statistic.AddCounter(this._printerDevice, cnoCounter);
                }
            }

            //All Prints
            cnoCounter = new Counter(CounterType.PRINT_ALL);
            // Four readings that differ only in the second-to-last OID segment (1 to 4, with a
            // last segment of 2) are summed; for example readings 100, 20, 0 and 5 give Total 125,
            // which is then copied into Mono.
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //All Copies
            cnoCounter = new Counter(CounterType.COPY_ALL);
            // Same four-part sum as the all-prints counter, but over OIDs whose last segment is 1
            // instead of 2.
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            // Rows 1 to 10 of a table are read: the value at ...4.1.4.1.y is a type code, and the
            // count for that row is read from ...4.1.5.1.y with the same y, so for example a code
            // of 260 at y = 3 makes the reading at ...4.1.5.1.3 the Fax counter.
            int iType = 0;
            for (int y = 1; y <= 10; y++)
            {
                nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + y.ToString(), this._printerDevice);

                // Type codes without a matching case fall through the switch and add no counter
                // for that row.
                if (int.TryParse(nCounter.ToString(), out iType))
                {
                    switch (iType)
                    {
                        case 1: //Copy Scan
                            cnoCounter = new Counter(CounterType.SCAN_COPY);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 260: //Network Scan - Fax
                            cnoCounter = new Counter(CounterType.Fax);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 259: //Network Scan
                            cnoCounter = new Counter(CounterType.SCAN_NETWORK);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 261: //Network Scan (USB)
                            cnoCounter = new Counter(CounterType.SCAN_USB);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 516: //Report Printing
                            cnoCounter = new Counter(CounterType.PRINT_REPORT);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 517: //Print Report
                            cnoCounter = new Counter(CounterType.PRINTOTHER);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1541: //Print (USB)
                            cnoCounter = new Counter(CounterType.PRINT_USB);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1540: //Print (Spool)
                            cnoCounter = new Counter(CounterType.PRINT_SPOOL);
                            // Unlike the other cases, this one adds the reading to Total of a
                            // fresh counter and leaves Mono unassigned.
                            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1551: //Print (Spool) - Document Box Print
                            cnoCounter = new Counter(CounterType.PRINT_SPOOL_DOCUMENT_PRINT);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1547: //Print (Spool) - Net Print
                            cnoCounter = new Counter(CounterType.PRINT_SPOOL_NETWORK);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1559: //Print (Spool) - Document Box Print Later
                            cnoCounter = new Counter(CounterType.PRINT_SPOOL_DOCUMENT_PRINT_LATER);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                        case 1553: //Print (Spool) - Print Confidential
                            cnoCounter = new Counter(CounterType.PRINT_SPOOL_PRINT_CONFIDENTIAL);
                            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + y.ToString(), this._printerDevice);
                            Statistic.AddCounter(this._printerDevice, cnoCounter);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// The base class's supply handling is used for this model without change.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
