/*
 * Refines the base supply list for this model by overwriting each supply's remaining-status with
 * values read over NPAP from the device's resolved IP address.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using  JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    internal class LexmarkE352dn : LexmarkStatistics {
        public LexmarkE352dn(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            // Statuses are matched to supplies purely by position, so the NPAP list must be in the
            // same order as SuppliesList and have at least as many entries.
            var npapHelper = new NpapHelper(_printerDevice.IpAddressResolved);
            var suppliesStatus = npapHelper.GetAllSuppliesStatus();

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++) {
                _printerDevice.SuppliesList[i].StatusRemain = suppliesStatus[i];
            }
        }
    }
}
