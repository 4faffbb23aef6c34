/*
 * Loads the base counters, zeroes the Mono value of the Scanner counter, and adds a Scanned
 * counter whose Total and Mono both take one SNMP reading.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentreM123 : XeroxStatistics
    {
        public XeroxWorkCentreM123(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // List.Find returns null when no Scanner counter exists, so this line depends on the
            // base load having added one.
            _printerDevice.CountersList.Find(x => x.Type == CounterType.Scanner).Mono = 0;


            var scanned = new Counter(CounterType.Scanned);
            scanned.Total = scanned.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanned);
        }
    }
}
