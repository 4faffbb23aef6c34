/*
 * Supports this model by reusing other code. Supplies come from the base HPStatistics loader, and
 * counters come from a new HPLaserJet400 built on the same PrinterDevice, so both write into that
 * device's lists.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{

    class HPLaserJet400M401dne : HPStatistics
    {
        public HPLaserJet400M401dne(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }        

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            new HPLaserJet400(_printerDevice).LoadCountersList();
        }
    }
}
