/*
 * Starts from the default engine's counters and adds copy and scan totals read over SNMP. It then
 * removes the large-scan counter types from the device list.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhub758 : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhub758(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        public override void LoadCountersList()
        {
            // The separate KonicaDefaultEngine is given the same PrinterDevice object that this
            // method edits afterwards.
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();

            Counter counter = new Counter(CounterType.Copies);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The removal walks a copy of CountersList so the live list can shrink during the
            // loop. Both large-scan types are removed wherever they appear, including duplicates.
            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter c in new List<Counter>(_printerDevice.CountersList))
            {
                if (c.Type == CounterType.ScannedLarge || c.Type == CounterType.ScannedMonochromeLarge)
                {
                    _printerDevice.CountersList.Remove(c);
                }
            }
        }

        #endregion Public Methods
    }
}
