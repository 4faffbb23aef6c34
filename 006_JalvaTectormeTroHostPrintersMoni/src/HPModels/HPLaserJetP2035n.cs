/*
 * Loads the supply list through the shared base logic, then replaces the maximum capacity of toner
 * cartridges with a value read from one fixed SNMP OID.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP2035n : HPStatistics
    {
        public HPLaserJetP2035n(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Host.Business.Supplies.Supply supplyItem in _printerDevice.SuppliesList)
            {
                if (supplyItem.Type== Host.Business.Supplies.SupplyType.TonerCartridge)
                {
                    // The OID does not depend on the item, so if several toner cartridges are
                    // listed, each gets the same capacity.
                    supplyItem.MaxCapacity = SnmpHelper.GetResponseInt32("1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                }
            }
        }
    }
}
