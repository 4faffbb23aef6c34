/*
 * Extends the default Samsung counters for this model. It drops the INTERNAL_PAGES counter
 * produced by the default engine and appends an ELECTRONIC_DOCUMENT_DUPLEX counter read from rows
 * 98 and 99 of the counter table.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class Samsungx4300lx : SamsungStatistics
    {
        public Samsungx4300lx(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            new SamsungDefaultEngine(_printerDevice).LoadCountersList();
            Host.Business.Counters.Counter totalDuplexA3 = null;
            foreach (Host.Business.Counters.Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == Host.Business.Counters.CounterType.INTERNAL_PAGES)
                {
                    // Only the first INTERNAL_PAGES counter is removed. The break stops the
                    // foreach right after the list changes, so the loop never advances over the
                    // modified list.
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            totalDuplexA3 = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.ELECTRONIC_DOCUMENT_DUPLEX);
            totalDuplexA3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.98", _printerDevice);
            totalDuplexA3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.99", _printerDevice);
            // For example, Mono 30 and Color 12 give a Total of 42.
            totalDuplexA3.Total = totalDuplexA3.Mono + totalDuplexA3.Color;

            Statistic.AddCounter(_printerDevice, totalDuplexA3);
        }
    }
}
