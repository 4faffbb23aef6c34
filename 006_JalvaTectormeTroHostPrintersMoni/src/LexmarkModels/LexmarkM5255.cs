/*
 * Adjusts supply types by description after the base load, and delegates counters to
 * LexmarkDefaultModel instead of the base class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkM5255 : LexmarkStatistics {

        public LexmarkM5255(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            // The maintenance check runs second, so a description containing both phrases ends up
            // as CleaningKit.
            foreach (var supply in _printerDevice.SuppliesList) {
                if (supply.Description.ToLower().Contains("imaging unit")) {
                    supply.Type = SupplyType.OtherUnit;
                }
                if (supply.Description.ToLower().Contains("maintenance kit")) {
                    supply.Type = SupplyType.CleaningKit;
                }
            }
        }

        public override void LoadCountersList() {
            // A new LexmarkDefaultModel is built on the same device object, so its counter loading
            // acts on this device; base.LoadCountersList is not called.
            new LexmarkDefaultModel(_printerDevice).LoadCountersList();
        }
        
    }
}
