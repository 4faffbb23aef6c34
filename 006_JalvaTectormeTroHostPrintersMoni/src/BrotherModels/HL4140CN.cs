/*
 * Sets fixed capability flags on the device without querying it: copier, fax, duplex and scan on,
 * color off. The supply list is built by HL5340D's decode and then adjusted here. HL5340D replaces
 * the SuppliesList of the same PrinterDevice, so the loop sees its entries, and any exception it
 * throws passes through this method.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class HL4140CN : BrotherStatistics
    {
        private TraceHelper _trace;

        public HL4140CN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            new HL5340D(_printerDevice).LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The first maintenance-kit entry whose description contains " unit" is removed,
                // and the method returns at once. Returning is required because the enumerator
                // would throw if the loop continued over the changed list; as a result, entries
                // after it get no capacity update.
                if (supply.Type == SupplyType.LF_KitMaintenance && supply.Description.ToLower().Contains(" unit"))
                {
                    _printerDevice.SuppliesList.Remove(supply);
                    return;
                }

                if (supply.Description.ToLower().Contains("belt"))
                {
                    try
                    {
                        // If the reply fails to convert to an integer, MaxCapacity keeps the
                        // decoded value.
                        supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.6", PrinterDevice));
                    }
                    catch { };
                }
                if (supply.Description.ToLower().Contains("drum"))
                {
                    try
                    {
                        supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice));
                    }
                    catch { };
                }

            }
        }
    }
}
