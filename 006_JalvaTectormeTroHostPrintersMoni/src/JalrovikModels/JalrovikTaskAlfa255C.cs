/*
 * Polls one printer model over SNMP for its usage counters, then patches its supply list.
 * LoadCountersList reads every value with a separate SnmpHelper.GetResponseInt32 call against the
 * _printerDevice given to the constructor. It wraps each group of values in a Counter of a fixed
 * CounterType and registers it through Statistic.AddCounter, one counter after another.
 * LoadSuppliesList lets the base class build _printerDevice.SuppliesList first, then fills in
 * missing part numbers on that same list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model-specific subclass of JalrovikStatistics that overrides only counter and supply
    /// loading. The rest, including OIDGeneral, comes from the base class.
    /// </summary>
    class JalrovikTaskAlfa255C : JalrovikStatistics
    {
        /// <summary>
        /// The constructor only stores the device in the inherited _printerDevice field. Every SNMP
        /// query and the supply loop below read that field, so it must be set before either Load
        /// method runs.
        /// </summary>
        public JalrovikTaskAlfa255C(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

        }

        /// <summary>
        /// Counters are registered in the order written, and each one is a fresh Counter object.
        /// Reassigning cT after AddCounter does not touch the counter already handed over. Fields
        /// left unset keep whatever default Counter gives them.
        /// </summary>
        public override void LoadCountersList()
        {
            //simple value
            Counter cT = new Counter(CounterType.eOriginalImpressions);
            // This counter's only value comes from the OID the base class exposes as OIDGeneral,
            // not from a literal in this file.
            cT.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eTotalImpressions);
            // In this table the last index selects the field: for the same row, index 1 goes to
            // Mono and index 2 goes to Color. Total comes from a separate OID rather than being
            // summed from the two.
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eMonochromeImpressions);
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eFullColorImpressions);
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.3", _printerDevice);
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eSheetsUsedFromSourceDrive);
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eFlatbedScans);
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

            cT = new Counter(CounterType.eTotalDocumentsFed);
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            // Total is the sum of two different OIDs. For example, readings of 120 and 30 give a
            // Total of 150. Mono and Color are not set for this counter.
            cT.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);
            //----------------------------------------------

            cT = new Counter(CounterType.eScannedImpressions);
            // From here on, the values come from one table that follows a single pattern. Column
            // .6 feeds Total, column .7 feeds Mono and column .8 feeds Color. The final index,
            // from 1 up to 12, picks the row that becomes each CounterType below.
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
            // The duplex counter combines rows 11 and 12 in each column. For example, if column .6
            // returns 300 for row 11 and 200 for row 12, Total is 500. Mono and Color are summed
            // from the same two rows of columns .7 and .8.
            cT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            cT.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            cT.Mono = cT.Total;
            cT.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            cT.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            cT.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
            cT.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, cT);

        }
        /// <summary>
        /// Toner-like entries with no part number borrow their description as the part number. For
        /// example, a supply described as "TK-100" with an empty PartNumber ends up with PartNumber
        /// "TK-100", keeping the original letter case.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The base call has to come first, because the loop only walks the list that call
            // fills.
            base.LoadSuppliesList();

            foreach (Supply supplyT in _printerDevice.SuppliesList)
            {
                // Lowercasing makes the "tk" match case-insensitive. The IsNullOrEmpty check means
                // any part number that is already set is left untouched.
                if (supplyT.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplyT.PartNumber))
                {
                    supplyT.PartNumber = supplyT.Description;
                }
            }
        }
    }
}
