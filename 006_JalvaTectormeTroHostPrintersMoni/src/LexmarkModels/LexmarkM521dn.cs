/*
 * Model profile for a duplex-only monochrome device that keeps the base counters and remaps two
 * supply types from the base list.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    internal class LexmarkM521dn : LexmarkStatistics {

        public LexmarkM521dn(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier() {
            _printerDevice.IsCopier = false;
        }
        public override void GetIsFax() {
            _printerDevice.IsFax = false;
        }
        public override void GetIsColor() {
            _printerDevice.IsColor = false;
        }
        public override void GetIsDuplex() {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsScan() {
            _printerDevice.IsScan = false;
        }

        public override void LoadCountersList() {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            // The first check turns TonerKitBlack into OtherUnit and the second turns
            // PhotoconductorUnit into CleaningKit. Neither result matches the other check, so the
            // order of the two does not change the outcome.
            foreach (var supply in _printerDevice.SuppliesList) {
                if (supply.Type == SupplyType.TonerKitBlack) {
                    supply.Type = SupplyType.OtherUnit;
                }
                if (supply.Type == SupplyType.PhotoconductorUnit) {
                    supply.Type = SupplyType.CleaningKit;
                }
            }
        }
    }
}
