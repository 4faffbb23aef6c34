/*
 * Reads one device's usage counters over SNMP and records each through Statistic.AddCounter. The
 * constructor only stores the device, and LoadCountersList does all the work in one fixed
 * sequence. Each step builds a fresh Counter of one CounterType, fills Total (and sometimes Mono
 * and Color) from one or more OIDs, and hands it to Statistic.AddCounter. The base class
 * KonicaStatistics supplies both _printerDevice and the general page-count OID. No state is shared
 * between steps beyond the device itself.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. Every member not overridden here
    /// comes from KonicaStatistics.
    /// </summary>
    class Konica28bw4 : KonicaStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read in LoadCountersList is sent to. It is not changed
        /// further here.
        /// </summary>
        public Konica28bw4(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// Each counter is queried and added independently, so a failing or empty read affects only
        /// its own counter. Whether Statistic.AddCounter keeps or drops a counter is decided there,
        /// not here.
        /// </summary>
        public override void LoadCountersList()
        {
            // Total pages comes from the inherited general OID and sets only Total, leaving Mono
            // and Color untouched.
            Counter counterAux = new Counter(CounterType.TotalPages);
            counterAux.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // In this OID family the second-to-last arc selects mono (1) or color (2), and the
            // last arc selects copies (2) or prints (1). Total is the sum of the two, e.g. Mono
            // 1200 and Color 300 give Total 1500.
            counterAux = new Counter(CounterType.TotalCopies);
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counterAux.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            counterAux.Total = counterAux.Mono + counterAux.Color;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Same pattern as copies, with last arc 1. For example, Mono 800 and Color 50 give
            // Total 850.
            counterAux = new Counter(CounterType.TotalPrints);
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counterAux.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counterAux.Total = counterAux.Mono + counterAux.Color;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Total is the sum of two OIDs that differ only in the arc before the last (9 and 10).
            // It is built with += from the Counter's initial Total.
            counterAux = new Counter(CounterType.ADFScanCount);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // A3 counts follow the copy/print pattern above, but under arc 7 instead of 5.
            counterAux = new Counter(CounterType.CopiesA3);
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counterAux.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            counterAux.Total = counterAux.Mono + counterAux.Color;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.PrintsA3);
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            counterAux.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            counterAux.Total = counterAux.Mono + counterAux.Color;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Scan pages is a single scalar read (index .0) with no mono/color split.
            counterAux = new Counter(CounterType.ScanPages);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // This and the following eight counters read consecutive trailing indices 14 through
            // 23 of one OID column, one CounterType per index. Konica28c6e maps indices 1 to 10 of
            // the same column to other types, so the index-to-type mapping is specific to each
            // model.
            counterAux = new Counter(CounterType.FaxFB);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FaxHB);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.HalfPagePapers);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.NetworkFax);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FinishedLetters);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.18", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.LostFound);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.19", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.DoublesheetOriginal);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.20", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.RecycledPaper);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.21", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.ReceivedMail);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.22", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.Confidenciality);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // The two fax subtotals read the same table as the ADF sum, at arcs 5 and 6.
            counterAux = new Counter(CounterType.FaxSubtotal);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FaxCSIDSubtotal);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);
        }
    }
}
