/*
 * Reads another printer model's usage counters over SNMP and patches its supply list the same way.
 * Its constructor stores the PrinterDevice that every SnmpHelper query uses. LoadSuppliesList runs
 * the base loader and then fills empty part numbers on "tk" supplies from their descriptions.
 * LoadCountersList first builds the simple counters, deriving several Totals by adding Mono and
 * Color. It then probes one OID to choose between two layouts of a per-function table. Both
 * layouts end in Statistic.AddCounter calls, but they map table rows to CounterTypes differently.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Subclass of JalrovikStatistics that overrides supply and counter loading for this model,
    /// with OIDGeneral supplied by the base class.
    /// </summary>
    class JalrovikTaskAlfa265ci : JalrovikStatistics
    {
        public JalrovikTaskAlfa265ci(PrinterDevice printerDevice)
        {
            // Both Load methods read the inherited _printerDevice field, so it has to be set
            // before either of them is called.
            _printerDevice = printerDevice;
        }


        /// <summary>
        /// This runs the base loader first, then walks the list it produced. An entry gains a part
        /// number only when its lowercased description contains "tk" and its PartNumber is null or
        /// empty. For example, "TK-100" with no part number gets PartNumber "TK-100".
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supplyT in _printerDevice.SuppliesList)
            {
                if (supplyT.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplyT.PartNumber))
                {
                    supplyT.PartNumber = supplyT.Description;
                }
            }
        }

        /// <summary>
        /// Each block creates a new Counter, fills it from one or more SNMP reads and registers it.
        /// Later reassignment of cT never changes a counter that has already been added.
        /// </summary>
        public override void LoadCountersList()
        {
            //simple value
            Counter cT = new Counter(CounterType.eOriginalImpressions);
            // The original-impressions value comes from the OID the base class exposes as
            // OIDGeneral.
            cT.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eTotalImpressions);
            // Unlike the simpler variant, Total here is not read from the device but computed.
            // Color is the sum of indices 3 and 2, and Total is Mono plus Color. For example, Mono
            // 500, index 3 = 40 and index 2 = 60 give Color 100 and Total 600.
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            cT.Total = cT.Mono + cT.Color;
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eMonochromeImpressions);
            // This follows the same pattern as the block above, using row .1 instead of .2: Color
            // adds indices 3 and 2, and Total is Mono plus Color.
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            cT.Total = cT.Mono + cT.Color;
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eColorImpressions);
            // Row .3 is read the same way and Total is computed as Mono plus Color. Mono is then
            // overwritten with that sum, so the registered counter carries equal Mono and Total.
            // For example, 10 + (5 + 7) gives 22 for both.
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            cT.Total = cT.Mono + cT.Color;
            cT.Mono = cT.Total;
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eSheetsUsedFromSourceDrive);
            // This reading fills only Total.
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);

            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eDocumentFeederScans);
            // This counter reads index 4 of the same table that the sheets counter uses.
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eTotalDocumentsFed);
            // Only one OID feeds this counter, unlike the variant that adds two readings together.
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            //------------------------------------------------------------------------------------------------
            int iT = 0;
            // A probe of row 11 in column .6 decides which row layout the rest of the method
            // reads. If the response's string form parses as an int, the twelve-row layout is
            // used. Otherwise the shorter fallback layout in the else branch is used.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out iT))
            {

                // In the twelve-row layout, rows 1 to 12 map to the CounterTypes below in order.
                // Column .6 feeds Total, column .7 feeds Mono and column .8 feeds Color.
                cT = new Counter(CounterType.eScannedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eCopierScannedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eFAXScannedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePrinterPagesPrinted);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePrintedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePagesCopied);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eRectoImpressionsPrinted);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eVersoImpressionsPrinted);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eTransmittedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eReceivedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eTotalDuplexImpressions);
                // The duplex counter adds rows 11 and 12 for each column. For example, row 11 =
                // 300 and row 12 = 200 in column .6 give a Total of 500. Mono and Color are summed
                // over the same two rows.
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                cT.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                cT.Mono = cT.Total;
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                cT.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

            }
            else
            {
                // In the fallback layout the rows shift. Row 1 feeds the FAX counter, row 2
                // printer pages, row 3 printed impressions, row 4 pages copied, row 5 verso, row 6
                // transmitted, row 7 received, and rows 8 and 9 duplex. No scanned, copier-scanned
                // or recto counters are produced on this path.
                cT = new Counter(CounterType.eFAXScannedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePrinterPagesPrinted);
                // The same CounterType reads row 2 here, while the twelve-row layout reads row 4.
                // A change to either mapping does not carry over to the other.
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePrintedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.ePagesCopied);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eVersoImpressionsPrinted);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eTransmittedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eReceivedImpressions);
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);

                cT = new Counter(CounterType.eTotalDuplexImpressions);
                // In the fallback layout, duplex adds rows 8 and 9 for each column. For example,
                // column .6 values of 80 and 20 give a Total of 100, and Mono and Color are summed
                // from columns .7 and .8 in the same way.
                cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                cT.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                cT.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, cT);
            }

        }
    }
}
