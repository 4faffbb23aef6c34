/*
 * Reads one device's counters over SNMP and records each with Statistic.AddCounter, in a fixed
 * order and without filtering, so zero readings are recorded too. The constructor stores the
 * device in the inherited _printerDevice, which every read in LoadCountersList depends on. Paired
 * counters read Mono and Color separately and set Total to their sum. The rest carry only a Total.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    using Business = JalvaTec.tormeTro.Host.Business;

    class BizhubC3350  : KonicaStatistics
    {
        public BizhubC3350(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Business.Counters.Counter cc = new Business.Counters.Counter(Business.Counters.CounterType.counterTotalDeviceImpressions);
            // Grand total read from the inherited OIDGeneral, with no mono or color split.
            cc.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinterLostImpressions);
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognized);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            // Total is derived: a Mono of 900 and a Color of 250 give 1150.
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinted);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            // The job count is a single value with no split.
            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterJobRecognized);
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterScanned);
            // Scanned is the sum of two reads: 300 and 45 give a Total of 345. Mono and Color are
            // not assigned here.
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            cc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            // Both duplex pairs read the .2.2.1.6 branch and derive Total, so a Mono of 120 and a
            // Color of 30 give 150.
            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognizedDuplex);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.2", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.2", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintedDuplex);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            // The A3 count comes from one fixed slot entry (index 1). It is filed as
            // counterPrintPaperA3 without any paper type code being checked.
            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintPaperA3);
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);
        }
    }
}
