/*
 * Reads a fixed set of SNMP counters for one printer model and registers each with
 * Statistic.AddCounter under the device in the inherited _printerDevice field. No fallback is
 * applied, nothing is summed, and supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class MinoltaBizhub224e : KonicaStatistics
    {
        public MinoltaBizhub224e(PrinterDevice printerDevice)
        {
            // The device stored here is the one every query and AddCounter call in
            // LoadCountersList uses.
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Each counter is one reading from one fixed OID and is added whatever its value; most
        /// copy the reading into Mono as well as Total.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter cnoCounter = null;

            cnoCounter = new Counter(CounterType.ANY);
            cnoCounter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.PRINT_ALL);
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.COPY_ALL);
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.Other);
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.PageCount);
            // PageCount is read directly and always added, with only Total set.
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.COLOR_COPY);
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.Fax);
            // Fax and PRINT_SCAN_TO_MAIL use the ...4.1.5.1 OID prefix that Minolta282 reads by
            // row number. Here the rows are fixed at 3 and 10 instead of being chosen by type
            // code.
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.PRINT_SCAN_TO_MAIL);
            cnoCounter.Mono = cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.10", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);
        }
    }
}
