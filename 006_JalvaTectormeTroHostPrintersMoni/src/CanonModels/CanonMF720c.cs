/*
 * Model profile with every capability flag set to true. Its counter loading tries one engine and
 * falls back to another when the first yields only a bare total.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;
    using System.Linq;

    public class CanonMF720c : CanonStatistics
    {
        public CanonMF720c(PrinterDevice printerDevice) 
        { 
            _printerDevice = printerDevice; 
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();

            // Fallback rule: if CanonDefaultEngine2 produced exactly one counter and it is
            // PrintsTotal, that list is discarded and CanonLBPEngine loads instead. With two or
            // more counters, or a single counter of another type, the first result stays. Clear
            // runs first so the fallback does not append to the lone total.
            if (_printerDevice.CountersList.Count.Equals(1) && _printerDevice.CountersList.ElementAt(0).Type == CounterType.PrintsTotal)
            {
                _printerDevice.CountersList.Clear();
                new CanonLBPEngine(_printerDevice).LoadCountersList();
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
