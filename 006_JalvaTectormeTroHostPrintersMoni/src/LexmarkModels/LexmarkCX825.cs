/*
 * Describes a Lexmark model with copier and duplex set true and fax set false, leaving the other
 * flags to the base class. Supplies from the base load are retyped by description, and leftovers
 * are treated as transfer modules. Counters are the base list followed by the LexmarkScan load.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCX825 : LexmarkStatistics
    {
        public LexmarkCX825(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // These are plain substring matches on the lowercased description; the developer
                // test comes second, so it wins when both match.
                if (supply.Description.ToLower().Contains("fotocondutor") || supply.Description.ToLower().Contains("photoconductor") || supply.Description.ToLower().Contains("fotoconductor"))
                    supply.Type = SupplyType.OpcUnit;
                if (supply.Description.ToLower().Contains("fotorrevel") || supply.Description.ToLower().Contains("revelador") || supply.Description.ToLower().Contains("developer"))
                    supply.Type = SupplyType.Developer;
                // This runs after the OPC and developer checks, so only supplies that neither
                // matched and that the base left as Other become TransferModule, with their serial
                // cleared.
                if (supply.Type == SupplyType.Other)
                {
                    supply.Type = SupplyType.TransferModule;
                    supply.SerialNumber = string.Empty;
                }
                if (supply.Type == SupplyType.WasteToner)
                {
                    // Waste toner keeps its type but also loses its serial number.
                    supply.SerialNumber = string.Empty;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }

    }
}
