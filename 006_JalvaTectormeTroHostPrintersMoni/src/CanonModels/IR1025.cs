/*
 * Reads one impression total over SNMP and reports it twice: once as the total-impressions
 * counter, and once as a mono-and-color counter whose mono part equals that total. Supplies are
 * never queried, and the device gets an empty list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR1025 : CanonStatistics
    {
        public IR1025(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalImpressions);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            Counter monoCounter = new Counter(CounterType.MonoAndColor);
            monoCounter.Total = counter.Total;
            monoCounter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, monoCounter);
        }

        public override void LoadSuppliesList()
        {
            // Replaces the list outright without calling the base lookup, so any supplies already
            // on the device are dropped.
            _printerDevice.SuppliesList = new List<Supply>();
        }
    }
}
