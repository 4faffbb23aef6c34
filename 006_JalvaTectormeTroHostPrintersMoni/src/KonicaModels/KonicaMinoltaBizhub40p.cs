/*
 * Extends the base counter load: it zeroes the Mono part of the total count, adds a Printed
 * counter equal to that total, and adds a scan count read over SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhub40p : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhub40p(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The TotalCount counter is expected to come from base.LoadCountersList. Printed
            // copies its Total into both Total and Mono, for example 5400 and 5400.
            Counter totalCounter = _printerDevice.CountersList.Find(c => c.Type == CounterType.TotalCount);
            totalCounter.Mono = 0;

            Counter printed = new Counter(CounterType.Printed);
            printed.Mono = printed.Total = totalCounter.Total;
            Statistic.AddCounter(_printerDevice, printed);

            Counter scanned = new Counter(CounterType.Scans);
            scanned.Total = scanned.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanned);
        }

        #endregion Public Methods
    }
}
