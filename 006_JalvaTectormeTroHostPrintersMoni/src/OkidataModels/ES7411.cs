/*
 * Loads counters itself: a Total from the inherited OIDGeneral, and a Billing counter whose Total
 * comes from two vendor readings. Supplies come from the base class, and OPC entries are
 * relabelled afterwards.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES7411 : OkidataStatistics
    {
        public ES7411(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter lTotalCounter = new Counter(CounterType.Total);

            lTotalCounter.Total =
            SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, lTotalCounter);

            Counter lBillingCounter = new Counter(CounterType.Billing);
            lBillingCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice);
            lBillingCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice);
            // Total is the sum of the two readings, not a third OID. For example, Mono 1200 and
            // Color 300 give 1500.
            lBillingCounter.Total = lBillingCounter.Mono + lBillingCounter.Color;

            Statistic.AddCounter(_printerDevice, lBillingCounter);
        }

        public override void LoadSuppliesList()
        {
            // The loop below only sees supplies that this call has put into
            // _printerDevice.SuppliesList, so it must stay after the call.
            base.LoadSuppliesList();
            foreach (Supply lSupply in _printerDevice.SuppliesList)
            {
                if (lSupply.Type == SupplyType.Opc)
                {
                    lSupply.Type = SupplyType.ImageUnit;
                }
            }
        }
    }
}
