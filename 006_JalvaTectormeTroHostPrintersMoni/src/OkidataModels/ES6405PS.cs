/*
 * Reuses the base class counter loading and then replaces its Mono/Color split. Every Total
 * counter in the device's CountersList gets Mono and Color set to 0. A separate Billing counter is
 * then filled from three vendor OIDs that differ only in one component.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES6405PS:OkidataStatistics
    {
        public ES6405PS(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // This call must come first so the base counters are in _printerDevice.CountersList
            // before the loop below edits them.
            base.LoadCountersList();
            foreach (Counter lCounter in _printerDevice.CountersList)
            {
                if (lCounter.Type == CounterType.Total)
                {
                    lCounter.Mono = 0;
                    lCounter.Color = 0;
                }
            }

            Counter lBillingCounter = new Counter(CounterType.Billing);
            lBillingCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice);
            lBillingCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice);
            lBillingCounter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.5.100", _printerDevice); 



            Statistic.AddCounter(_printerDevice, lBillingCounter);
        }
    }
}
