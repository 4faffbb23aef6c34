/*
 * Adjusts supply types for a Lexmark model after the base load, using several spellings of the
 * part names; everything else comes from the base class.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCX820 : LexmarkStatistics
    {
        public LexmarkCX820(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // These are substring tests on the lowercased description, so for example "Black
                // Photoconductor" becomes OpcUnit.
                if (supply.Description.ToLower().Contains("fotocondutor") || supply.Description.ToLower().Contains("photoconductor") || supply.Description.ToLower().Contains("fotoconductor"))
                    supply.Type = SupplyType.OpcUnit;
                // This test runs second, so a description matching both lists ends as Developer.
                if (supply.Description.ToLower().Contains("fotorrevel") || supply.Description.ToLower().Contains("revelador") || supply.Description.ToLower().Contains("developer"))
                    supply.Type = SupplyType.Developer;
            }
        }
    }
}
