/*
 * Reuses the Xerox base class to load supplies and counters, then adjusts both. Each supply's
 * MaxCapacity is reread from the Printer MIB max-capacity column, billing counters get zero mono
 * and color figures, and fax and scan counters are removed.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre7665 : XeroxStatistics
    {
        public XeroxWorkCentre7665(PrinterDevice device)
        {
            base._printerDevice = device;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            int i = 0;
            string lexOIDHP;
            lexOIDHP = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            foreach (var item in _printerDevice.SuppliesList)
            {
                i++;
                // The row index is the supply's 1-based position in SuppliesList, so the first
                // supply reads row 1 and the third reads row 3.
                item.MaxCapacity = SnmpHelper.GetResponseInt32(lexOIDHP + i.ToString(), _printerDevice);
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Looping over a copy lets Remove change CountersList without disturbing the
            // enumeration.
            foreach (Counter Counter in new List<Counter>(_printerDevice.CountersList))
            {
                if (Counter.Type == CounterType.CounterBilling)
                {
                    Counter.Mono = Counter.Color = 0;
                }
                if (Counter.Type == CounterType.CounterFax)
                {
                    _printerDevice.CountersList.Remove(Counter);
                }

                if (Counter.Type == CounterType.CounterScan)
                {
                    _printerDevice.CountersList.Remove(Counter);
                }

            }

        }
    }
}
