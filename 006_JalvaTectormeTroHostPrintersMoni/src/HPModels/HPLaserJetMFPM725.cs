/*
 * Reuses the base HP supply loading and a FutureSmart counter loader for this model. After
 * loading, each imaging unit or kit gets the last space-separated word of its description as its
 * part number.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetMFPM725 : HPStatistics
    {
        public HPLaserJetMFPM725(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(this._printerDevice).LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply itemSupply in this._printerDevice.SuppliesList)
            {
                if (itemSupply.Type == SupplyType.Imagingunitorkit)
                {
                    // With no space in the description, begin is -1, and the exception from
                    // Substring is not caught in this method.
                    var begin = itemSupply.Description.LastIndexOf(" ");
                    var length = itemSupply.Description.Length - begin;
                    itemSupply.PartNumber = itemSupply.Description.Substring(begin, length).Trim();
                }
            }
        }
    }
}
