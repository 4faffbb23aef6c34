/*
 * Reads a fixed set of usage counters from one device over SNMP and records each one through
 * Statistic.AddCounter, in the order written. The constructor stores the device in the inherited
 * _printerDevice, and every read and every AddCounter call in LoadCountersList uses it, so the
 * constructor must run first. Paired counters read Mono and Color from separate OIDs and set Total
 * to their sum. Single counters carry only a Total.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    using Business = JalvaTec.tormeTro.Host.Business;

    class BizhubC221 : KonicaStatistics
    {
        public BizhubC221(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Each counter is handed to AddCounter with whatever GetResponseInt32 returns, zero
        /// included; no value is checked or filtered first.
        /// </summary>
        public override void LoadCountersList()
        {
            // The grand total is read from the inherited OIDGeneral and has no mono or color
            // split.
            Business.Counters.Counter cc = new Business.Counters.Counter(Business.Counters.CounterType.counterTotalDeviceImpressions);
            cc.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognized);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            // Total is computed, not read: a Mono of 800 and a Color of 150 give a Total of 950.
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinted);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrinterLostImpressions);
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            // The scanned count is a single value with no mono or color part.
            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterScanned);
            cc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterRecognizedDuplex);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterPrintedDuplex);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);

            // The scanned-duplex pair reads from the .3.1 branch (.8.1 for Mono, .6.1 for Color),
            // not from the .2.2.1 branch that the printed and recognized pairs use.
            cc = new Business.Counters.Counter(Business.Counters.CounterType.counterScannedDuplex);
            cc.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice);
            cc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            cc.Total = cc.Mono + cc.Color;
            Statistic.AddCounter(_printerDevice, cc);
        }
    }
}
